/*
 * Extension methods that invoke an Action taking zero to three arguments only when the delegate is
 * not null. An event with no subscribers can then be raised without a separate check, and a
 * multicast delegate still runs each of its handlers.
 */
using System;

public static class FunctionUtil
{
    #region Action
    public static void SafeInvoke(this Action aAction)
    {
        if(aAction != null)
        {
            aAction();
        }
    }

    public static void SafeInvoke<T1>(this Action<T1> aAction, T1 aArg1)
    {
        if (aAction != null)
        {
            aAction(aArg1);
        }
    }

    public static void SafeInvoke<T1,T2>(this Action<T1,T2> aAction, T1 aArg1, T2 aArg2)
    {
        if (aAction != null)
        {
            aAction(aArg1, aArg2);
        }
    }

    public static void SafeInvoke<T1, T2, T3>(this Action<T1, T2, T3> aAction, T1 aArg1, T2 aArg2, T3 aArg3)
    {
        if (aAction != null)
        {
            aAction(aArg1, aArg2, aArg3);
        }
    }
    #endregion
}
