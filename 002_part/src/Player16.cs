/*
 * Cycles through three music clips and their matching animations each time the object named
 * ch_fairy_P16 is clicked. Start assigns the first pairing and sets i_Music to 1, so the first
 * click moves on to the second pairing.
 */
using UnityEngine;

public class Player16 : MonoBehaviour {
    public int i_Music;
    public AudioClip[] A_Sound;
	// Use this for initialization
	void Start () {
        i_Music = 1;
        this.transform.audio.clip = A_Sound[0] ;
        this.transform.animation.Play("MusicA");
	}
	
	// Update is called once per frame
	void Update () {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 1000))
            {
                if (hit.collider.name == "ch_fairy_P16")
                {
                    // i_Music names the next pairing: 0 selects A, 1 selects B, and 2 selects C
                    // and wraps to 0. The clicks therefore go B, C, A, B and so on.
                    if (i_Music == 0)
                    {
                        i_Music++;
                        this.transform.audio.clip = A_Sound[0] ;
                        this.transform.animation.Play("MusicA");
                    }
                    else if(i_Music == 1)
                    {
                        i_Music++;
                        this.transform.audio.clip = A_Sound[1];
                        this.transform.animation.Play("MusicB");
                    }
                    else if(i_Music == 2)
                    {
                        i_Music = 0;
                        this.transform.audio.clip = A_Sound[2] ;
                        this.transform.animation.Play("MusicC");
                    }
                }
                // This runs on any raycast hit, so clicking somewhere other than the fairy
                // restarts the current clip without changing it.
                this.transform.audio.Play();
            }
                
		}
	}
}
