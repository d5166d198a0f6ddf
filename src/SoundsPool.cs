/*
 * Plays randomized UI and music clips through the AbstractSoundsPool base. The static getter first
 * adopts a SoundsPool already in the scene. Otherwise it instantiates the "SoundsPool" prefab from
 * Resources and keeps it across scene loads. In either case it calls Init, so the clip arrays are
 * loaded before use.
 */
using UnityEngine;

public class SoundsPool : AbstractSoundsPool
{
    private AudioClip[] ConfirmClips;
    private AudioClip[] HoverOnClips;
    private AudioClip[] HoverOffClips;
    private AudioClip[] TransitionClips;

    private AudioClip ThemeSting;

    protected static SoundsPool _instance;

    /// <summary>
    /// Once _instance is set, later calls return it without reloading clips.
    /// </summary>
    public static SoundsPool instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SoundsPool>();
                if (_instance != null)
                {
                    _instance.Init();
                }
             }

            // If it is still null, create a new instance
            if (_instance == null)
            {
                GameObject obj = Instantiate(Resources.Load<GameObject>("SoundsPool")) as GameObject;
                _instance = obj.GetComponent<SoundsPool>();
                obj.name = "SoundsPool";
                DontDestroyOnLoad(obj);
                _instance.Init();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Resources.Load returns null for a path that does not resolve, and the as cast also gives
    /// null for a non-clip asset, so a missing file leaves a null slot in its array.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        ThemeSting = Resources.Load("Sounds/music/Meltevia_Music_Theme") as AudioClip;

        TransitionClips = new AudioClip[]
        {
            Resources.Load("Sounds/music/Meltevia_Music_Transition_01") as AudioClip,
            Resources.Load("Sounds/music/Meltevia_Music_Transition_02") as AudioClip,
            Resources.Load("Sounds/music/Meltevia_Music_Transition_03") as AudioClip,
        };
        
        ConfirmClips = new AudioClip[]
        {
            Resources.Load("Sounds/UI/confirm - button clicked_03") as AudioClip,
            Resources.Load("Sounds/UI/confirm - button clicked_04") as AudioClip,
        };

        HoverOnClips = new AudioClip[]
        {
            Resources.Load("Sounds/UI/hover_on_01") as AudioClip,
            Resources.Load("Sounds/UI/hover_on_02") as AudioClip,
        };

        HoverOffClips = new AudioClip[]
        {
            Resources.Load("Sounds/UI/hover_off_01") as AudioClip,
            Resources.Load("Sounds/UI/hover_off_02") as AudioClip,
        };
    }

    void Update()
    {
    }

    /// <summary>
    /// Random.Range with integer bounds excludes the upper bound, so each clip is picked with equal
    /// chance, e.g. index 0 or 1 for the two hover clips.
    /// </summary>
    public void PlayHoverOn()
    {
        PlaySound2D(HoverOnClips[Random.Range(0, HoverOnClips.Length)], false);
    }

    public void PlayHoverOff()
    {
        PlaySound2D(HoverOffClips[Random.Range(0, HoverOffClips.Length)], false);
    }

    public void PlayConfirm()
    {
        PlaySound2D(ConfirmClips[Random.Range(0, ConfirmClips.Length)], false);
    }

    /// <summary>
    /// Transitions and the theme sting use PlayMusic2D, while clicks and hovers use PlaySound2D.
    /// </summary>
    public void PlayTransition()
    {
        PlayMusic2D(TransitionClips[Random.Range(0, TransitionClips.Length)], false);
    }

    public void PlayThemeSting()
    {
        PlayMusic2D(ThemeSting, false);
    }



}
