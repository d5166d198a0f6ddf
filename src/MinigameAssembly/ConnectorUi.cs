/*
 * Mirrors the viewer's two connector slots onto two text indicators each frame. An indicator is
 * visible only while its slot is filled, and it takes that connector's colour. While a slot is
 * empty, its indicator's colour is left unchanged.
 */
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

namespace MinigameAssembly
{
    public class ConnectorUi : UnityBehaviour
    {
        public Text firstIndicator;
        public Text secondIndicator;

        public void UpdateIndicators(AssemblyViewer assemblyViewer)
        {
            firstIndicator.enabled = assemblyViewer.FirstConnector.HasValue;
            secondIndicator.enabled = assemblyViewer.SecondConnector.HasValue;

            if(assemblyViewer.FirstConnector.HasValue)
            {
                firstIndicator.color = assemblyViewer.FirstConnector.Value.Color;
            }
            if(assemblyViewer.SecondConnector.HasValue)
            {
                secondIndicator.color = assemblyViewer.SecondConnector.Value.Color;
            }
        }
    }
}
