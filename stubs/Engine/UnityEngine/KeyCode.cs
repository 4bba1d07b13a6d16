// Stand-in for the engine (UnityEngine.KeyCode): the keys the game and the start use.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
    }
}
