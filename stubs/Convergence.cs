// Stand-in for the service locator com.rensavik.Unity.Converged / com.rensavik.Unity.Convergence.Abstractions,
// which is not to be had: a behaviour joins the convergence above it in the hierarchy when awake, under its
// interfaces, and is asked for by them.
using System.Collections.Generic;
using System.Linq;
using com.rensavik.Unity.Convergence.Abstractions;
using UnityEngine;

namespace com.rensavik.Unity.Convergence.Abstractions
{
    public abstract class AbstractConvergence : MonoBehaviour
    {
        private readonly List<MonoBehaviour> members = new List<MonoBehaviour>();

        public T Ask<T>() where T : class => members.OfType<T>().LastOrDefault();

        internal void Join(MonoBehaviour behaviour)
        {
            if (!members.Contains(behaviour)) members.Add(behaviour);
        }

        internal void Drop(MonoBehaviour behaviour) => members.Remove(behaviour);

        // The loaded scene is all awake by the first frame.
        private void Start()
        {
            foreach (var handler in members.OfType<Converged.IAllReadyHandler>().ToList()) handler.HandleAllReady();
        }
    }
}

namespace com.rensavik.Unity.Converged
{
    public interface IAllReadyHandler
    {
        void HandleAllReady();
    }

    public class ConvergenceRoot : AbstractConvergence
    {
    }

    public class ConvergedMonoBehaviour : MonoBehaviour
    {
        protected AbstractConvergence Convergence { get; private set; }

        protected virtual void Awake() => Run();

        protected virtual void OnDestroy() => Convergence?.Drop(this);

        // Joins a behaviour made at run time.
        public void Run()
        {
            Convergence = GetComponentInParent<AbstractConvergence>();
            Convergence.Join(this);
        }
    }
}
