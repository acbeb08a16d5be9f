/*
 * Two-state choice, Open or Closed, where Open is the default zero.
 */
namespace PrefabEvolution
{
    public enum PrefabHideMode
    {
        Open,
        Closed
    }
}
