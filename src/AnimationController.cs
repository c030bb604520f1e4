/*
 * Plays the clips in animationOrder in a loop, repeating each one as many times as its animPlayNum
 * entry. It does this by advancing clip time by hand with RealTime.deltaTime and calling Sample,
 * because Start disables the Animation component. It runs only while visible. AnimationEnd is
 * separate and crossfades hello to stand, stand to MJ, and MJ back to hello.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    public string[] animationOrder;
    public int[] animPlayNum;

    int animCurIdx;
    int animPlayCount;

    Animation mAnimation;
    string helloAnimName = "huishou";
    string MJAnimName = "zhongxinzhuanyi";
    string standAnimName = "shuaiqizhanli";
    bool hello = true;

    void Awake()
    {
        mAnimation = animation;
    }
	// Use this for initialization
	void Start () 
    {
        // With no clips the component turns itself off; OnBecameVisible keeps it off too.
        if(animationOrder.Length < 1)
        {
            enabled = false;
            return;
        }

        // animPlayNum is indexed by animCurIdx, so it needs one count per clip.
        MyDebug.Assert(animPlayNum.Length == animationOrder.Length);

        mAnimation = animation;
        mAnimation.enabled = false;
        mAnimation.Play(animationOrder[0]);
    }
	
	void Update () 
    {
        float delta = RealTime.deltaTime;
        if (delta == 0) return;
        bool playing = false;

        foreach (AnimationState ani in mAnimation)
        {
            if (!mAnimation.IsPlaying(ani.name)) continue;

            float strength = ani.speed * delta;
            ani.time += strength;

            // A negative speed plays the clip backward and stops at 0.
            if (strength < 0f)
            {
                if (ani.time > 0f)
                {
                    playing = true;
                }
                else ani.time = 0f;
            }
            else if (ani.time < ani.length)
            {
                playing = true;
            }
            else ani.time = ani.length;
        }

        mAnimation.Sample();

        if(playing)
        {
            return;
        }
        else
        {
            // One play of the clip has ended. Example: animPlayNum {2, 1} plays the first clip
            // twice and the second once, then wraps around.
            animPlayCount ++;
            if(animPlayCount >= animPlayNum[animCurIdx])
            {
                animPlayCount = 0;
                animCurIdx = (animCurIdx + 1) % animationOrder.Length;
                
                mAnimation.Play(animationOrder[animCurIdx]);
                return;
            }
            else
            {          
                mAnimation.Rewind(animationOrder[animCurIdx]);
                mAnimation.Play(animationOrder[animCurIdx]);      
                return;
            }

            
        }
        
	}

    public void OnBecameVisible() {
        enabled = animationOrder.Length > 0;
    }

    public void OnBecameInvisible() {
        enabled = false;
    }

    public void AnimationEnd(int type)
    {
        CharacterState aniType = (CharacterState)type;
        switch (aniType)
        {
            case CharacterState.Hello:
                mAnimation.CrossFade(standAnimName);
                break;

            case CharacterState.MJ:
                mAnimation.CrossFade(helloAnimName);
                break;

            case CharacterState.Stand:
                mAnimation.CrossFade(MJAnimName);
                break;
        }
    }
}
