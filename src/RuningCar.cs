/*
 * Drives a car model's sounds and textures. Run1 and Run2 play the wheel and horn sounds. Each
 * Open method swaps one material to its new texture and plays the switch sound. Start plays both
 * animations at 0.9 speed.
 */
using UnityEngine;

public class RuningCar : MonoBehaviour {

    public  Animation anim1;
    public  Animation anim2;

    public Material[] carMt;
    public Texture[] originTex;
    public Texture[] newTex;

    public AudioSource[] audios;//[车轮声，车喇叭，切换声]
    public void Run1()
    {
        audios[0].Play();
    }
    public void Run2()
    {
        audios[1].Play();
    }

    public void Open1()
    {
        carMt[0].mainTexture = newTex[0];
        audios[2].Play();
    }
    public void Open2()
    {
        carMt[1].mainTexture = newTex[1];
        audios[2].Play();

    }
    public void Open3()
    {
        carMt[2].mainTexture = newTex[2];
        audios[2].Play();

    }
    /// <summary>
    /// Restores all three original textures at once without the switch sound, so carMt and
    /// originTex need at least three entries.
    /// </summary>
    public void CloseAll()
    {
        carMt[0].mainTexture = originTex[0];
        carMt[1].mainTexture = originTex[1];
        carMt[2].mainTexture = originTex[2];
    }
	void Start () {

        anim1["idle"].speed = 0.9F;
        anim2["carCheck"].speed = 0.9F;

        anim1.Play("idle");
        anim2.Play("carCheck");
	}
	
	// Update is called once per frame
	void Update () {


	}
}
