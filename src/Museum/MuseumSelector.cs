/*
 * Museum Selector subclass that adds no members of its own.
 */
using BelmeZa;
using UnityEngine;

namespace Museum
{
    public class MuseumSelector : Selector
    {
    }
}
