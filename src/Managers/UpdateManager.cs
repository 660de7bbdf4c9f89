using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EVL.Managers
{
    /// <summary>
    /// Runs the views' recurring jobs: one job per object, run each frame while the object is
    /// active. Adding a job again for the same object replaces it; a destroyed object's job is
    /// dropped.
    /// </summary>
    public class UpdateManager : MonoBehaviour
    {
        public delegate void Job();

        private readonly Dictionary<GameObject, Job> _jobs = new Dictionary<GameObject, Job>();

        public void AddUpdateJob(GameObject owner, Job job)
        {
            _jobs[owner] = job;
        }

        public void Update()
        {
            foreach (var pair in _jobs.ToList())
            {
                if (pair.Key == null)
                {
                    _jobs.Remove(pair.Key);
                }
                else if (pair.Key.activeInHierarchy)
                {
                    pair.Value();
                }
            }
        }
    }
}
