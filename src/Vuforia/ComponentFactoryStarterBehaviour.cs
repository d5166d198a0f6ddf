/*
 * Installs the Vuforia behaviour component factory at startup through reflection. Awake collects
 * the instance methods declared directly on the runtime type, and it calls each one that carries
 * FactorySetter as a parameterless Action.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A marker attribute only. Any method carrying it must take no parameters and return void, or
    /// CreateDelegate to Action throws.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    class FactorySetter : Attribute
    {
        
    }
    
    public class ComponentFactoryStarterBehaviour : MonoBehaviour
    {
        void Awake()
        {
            List<MethodInfo> methods = GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).ToList();
            methods.AddRange(GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly));
            foreach (MethodInfo m in methods)
            {
                foreach (var attr in m.GetCustomAttributes(true))
                {
                    if (attr is FactorySetter)
                    {
                        var factorySetter = System.Delegate.CreateDelegate(typeof(System.Action), this, m) as System.Action;
                        if (factorySetter != null) 
							factorySetter();
                    }
                }
            }
        }
        
        [FactorySetter]
        void SetBehaviourComponentFactory()
        {
			Debug.Log ("Setting BehaviourComponentFactory");
            BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
        }
    }
}
