// Stand-in for Unity's UnityEngine.Object, which a game's Unity provides.
namespace UnityEngine {
    public class Object {
    }
}
