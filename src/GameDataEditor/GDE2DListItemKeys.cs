/*
 * Declares public static string fields naming two list items.
 */
namespace GameDataEditor
{
	public class GDE2DListItemKeys 
	{
		public static string TwoDList_DevItem = "DevItem";
		public static string TwoDListCustom_custom = "custom";
	}
}
