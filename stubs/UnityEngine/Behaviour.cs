// Stand-in for Unity's UnityEngine.Behaviour (the engine is not available here): a component that
// can be enabled; enabling it while its object is active sends OnEnable, disabling sends OnDisable.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (gameObject != null)
                    Engine.Refresh(gameObject);
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
    }
}
