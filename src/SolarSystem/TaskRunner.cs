/*
 * Singleton that runs queued callbacks once each, grouped by an integer order, during its
 * LateUpdate. Callbacks with the same order run in the order they were added.
 */
using BelmeZa;
using AllalorTools;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolarSystem
{
    public class TaskRunner : MonoSingleton<TaskRunner>
    {
        #region Private fields

        /// <summary>
        /// Maps each order number to the callbacks queued under it for the next LateUpdate.
        /// </summary>
        private readonly Dictionary<int, List<Action>> actions = new Dictionary<int, List<Action>>();
        
        #endregion

        #region Protected methods

        protected override void Init()
        {
            
        }

        #endregion

        #region Public methods

        public void AddAction(int order, Action action)
        {
            if (this.actions.ContainsKey(order))
            {
                this.actions[order].Add(action);
            }
            else
            {
                this.actions.Add(order, new List<Action>());
                this.actions[order].Add(action);
            }
        }

        #endregion

        #region Private methods

        private void LateUpdate()
        {
            if (this.actions.Count > 0)
            {
                // Runs in ascending key order, so lower order numbers run first.
                var keys = new List<int>(this.actions.Keys);
                keys.Sort();
                var queued = new List<List<Action>>();
                foreach (var key in keys)
                {
                    queued.Add(this.actions[key]);
                }

                // Cleared before any callback runs. A callback that queues another action
                // therefore schedules it for the following LateUpdate, and each queued action runs
                // once.
                this.actions.Clear();

                foreach(var action in queued)
                {
                    for (int i = 0; i < action.Count; i++)
                    {
                        action[i].Invoke();
                    }
                }
            }
        }
        #endregion
    }
}
