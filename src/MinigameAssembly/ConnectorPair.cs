/*
 * Serializable record of two connectors and a colour; it has no behaviour.
 */
using System;

using UnityEngine;

namespace MinigameAssembly
{
    [Serializable]
    public class ConnectorPair
    {
        public Color Color;
        public Connector FirstConnector;
        public Connector SecondConnector;
    }
}
