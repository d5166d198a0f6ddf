/*
 * A three-valued flag: False is 0, True is 1, and Undefined is -1.
 */
namespace BelmeZa
{
    public enum TriStateBool
    {
        Undefined = -1,
        False = 0,
        True = 1
    }
}
