/*
 * Names Unity's Update, LateUpdate and FixedUpdate callbacks as selectable values.
 */
namespace FluffyUnderware.Curvy
{
    public enum CurvyUpdateMethod
    {
        Update,
        LateUpdate,
        FixedUpdate
    }
}
