// Stand-in for the Unity engine: a hook between Misc and Core. Instantiate copies components with MemberwiseClone, so
// no constructor runs on the copy; Core's Instantiate calls OnCloned() on every copied component that implements this,
// and the component then registers itself (colliders, rigidbodies, cameras) and takes its own copy of mutable state.
namespace UnityEngine
{
    internal interface ICloneAware
    {
        void OnCloned();
    }
}
