/*
 * Plays random clips after random pauses. While bf is false and no Lag is waiting, Update starts
 * Lag, which picks a clip, waits f_MinWaitTime to f_MaxWaitTime seconds, then sets bf and plays
 * the clip at speed 0.1 to 1.5. When that clip ends, Update resets to the first clip and clears bf.
 * Disabling the object stops a waiting Lag, so OnDisable clears lag for the next start.
 */
using UnityEngine;
using System.Collections;

public class ButterflyAnimationController : MonoBehaviour {

    public float f_MaxWaitTime;
    public float f_MinWaitTime;
    public string[] Animations;
    public int Animations_Num;
    private string Animation_NM;
    private float delay;
    private bool bf;
    private bool lag;

    public float AnimationSpeed;
	// Use this for initialization
	void Start () {
        bf = false;
	}
	
	// Update is called once per frame
	void Update () {
        if(bf)
        {
            if (!animation.IsPlaying(Animation_NM))
            {
                Animations_Num = 0;
                Animation_NM = Animations[Animations_Num];
                bf = false;
            }   
        }
        else if (!lag)
        {
            lag = true;
            StartCoroutine(Lag());
        }   
	}
    void OnDisable () {
        lag = false;
    }
    public void Status(int num)
    {
        print(num);
        if (num > 0)
        {
            Animations_Num = num;
            Animation_NM = Animations[Animations_Num - 1];
            animation.CrossFade(Animation_NM);
        }
    }

    IEnumerator Lag()
    {
        Animations_Num = Random.Range(0, Animations.Length);
        Animation_NM = Animations[Animations_Num];
        delay = Random.Range(f_MinWaitTime, f_MaxWaitTime);
        yield return new WaitForSeconds(delay);
        bf = true;
        lag = false;
        animation.Play(Animation_NM);
        AnimationSpeed = Random.Range(0.1f, 1.5f);
        animation[Animation_NM].speed = AnimationSpeed;
    }
}
