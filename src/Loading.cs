/*
 * Runs a loading screen that starts work once its intro animation finishes. It loads the resources
 * listed by the next screen's preloader object and releases those listed by the previous screen's.
 * It then keeps the screen up until at least five seconds have passed, and ends the load.
 */
using System.Collections;
using BelmeZa;
using UnityEngine;

public class Loading : UIScreenLoading
{
    public int m_LoadFrameLimit = 100;

    protected override void OnAnimationDoneCall(bool a_IsIntro)
    {
        base.OnAnimationDoneCall(a_IsIntro);
        if (a_IsIntro)
            StartCoroutine(StartLoading());
    }

    private IEnumerator StartLoading()
    {
        float time = Time.realtimeSinceStartup;

        //Load
        RData preloader = new RData("SceneLoading",m_NextScreen.name,typeof(GameObject));
        if (!RData.IsNullOrEmpty(preloader))
        {
            yield return preloader.Load();
            PreloaderData aPreloadData = (preloader.target as GameObject).GetComponent<PreloaderData>();
            System.Collections.Generic.List<Coroutine> aThingsToLoad = new System.Collections.Generic.List<Coroutine>();
            foreach (RData data in aPreloadData.GetRDataToLoad())
            {
                aThingsToLoad.Add(data.Load());
                // Loads are started in batches: once more than m_LoadFrameLimit are pending, it
                // waits for all of them before starting more. With the default of 100, queuing the
                // 101st load triggers the wait.
                if (aThingsToLoad.Count > m_LoadFrameLimit)
                {
                    yield return MultiRoutine.StartCoroutines(this, aThingsToLoad.ToArray());
                    aThingsToLoad.Clear();
                }
            }
            yield return MultiRoutine.StartCoroutines(this, aThingsToLoad.ToArray());
            yield return aPreloadData.PreLoad();
            preloader.Dispose();
        }

        RData unloader = new RData("SceneLoading", m_PreviousScreen.name, typeof(GameObject));
        if (!RData.IsNullOrEmpty(unloader))
        {
            yield return unloader.Load();
            PreloaderData aUnloadData = (unloader.target as GameObject).GetComponent<PreloaderData>();
            foreach (RData data in aUnloadData.GetRDataToLoad())
            {
                data.Dispose();
            }
            yield return aUnloadData.UnLoad();
            unloader.Dispose();
        }

        // Pads loading to a five-second minimum: if the work took 1.5 s this waits 3.5 s, and past
        // 5 s Max clamps the wait to zero.
        yield return new WaitForSeconds(Mathf.Max(0.0f, 5.0f - (Time.realtimeSinceStartup - time)));

        EndLoading();
    }


    public override Coroutine StartIntro()
    {
        return base.StartIntro();
    }
}
