/*
 * Empty marker component; Connector finds it among its children and positions its transform.
 */
using BelmeZa;
using UnityEngine;

public class ConnectorModuleSocket : UnityBehaviour
{

}
