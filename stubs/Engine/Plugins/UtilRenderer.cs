// Stand-in for the OBTADOR renderer helper that moves an object's renderers to another render queue.
// Nothing is rendered here, so it does nothing.
using UnityEngine;

namespace OBTADOR
{
    public static class UtilRenderer
    {
        public static void ChangeRenderQ(GameObject go, int renderQueue, bool includeChildren) { }
    }
}
