/*
 * Replays the first clip of Animations every frame while Animations_Num is 0. Status(n), with n
 * above zero, cross-fades to Animations[n-1], and once that clip stops playing, Update falls back
 * to the first clip.
 */
using UnityEngine;

public class Animation_Controller : MonoBehaviour {

    public string[] Animations;
    public int Animations_Num; 
    private string Animation_NM; 

	void Start () {
        Animation_NM = Animations[0];
	}

    void Update()
    {
        if (Animations_Num == 0)
        {
            animation.Play(Animation_NM);
        }
        else if (!animation.IsPlaying(Animation_NM))
        {
            Animations_Num = 0;
            Animation_NM = Animations[Animations_Num];
        }
    }
    public void Status(int num)
    {
        if (num > 0)
        {
            Animations_Num = num;
            Animation_NM = Animations[Animations_Num - 1];
            animation.CrossFade(Animation_NM);
        }
    }
}
