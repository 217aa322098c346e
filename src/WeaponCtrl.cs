using UnityEngine;

/// <summary>
/// One gun: its model, animations, sounds, damage and fire rate, and its bullets (x in the
/// magazine, y spare clips), which it shows on GameRef.bulletNum and clipNum.
/// </summary>
public class WeaponCtrl : MonoBehaviour {
	public GameRef gr;
	public int gunID;
	public GameObject thisGun;
	public Animation gunAnim;
	public AudioSource ass;
	public AudioClip[] asc; //0 射击 1 换弹 2 空弹 3 未用 4 拉栓
	public Transform shootT;
	public Transform shootT0;
	public int attackForce;
	public float shootGap;
	public Vector2 originalBulletAndClips; //满弹夹子弹数, 备用弹夹数
	[HideInInspector]
	public Vector2 bulletAndClips;
	public DrawBeamCtrl dbc;

	public Vector2 BulletAndClips
	{
		get { return bulletAndClips; }
		set
		{
			bulletAndClips = value;
			SetUI();
		}
	}

	public void PlayAs(int i)
	{
		ass.clip = asc[i];
		ass.volume = GameSettings.musicVolume.x;
		ass.Play();
	}

	/// <summary>
	/// A full magazine from a spare clip, while one is left.
	/// </summary>
	public void ReloadBullets()
	{
		if (bulletAndClips.y > 0)
		{
			BulletAndClips = new Vector2(originalBulletAndClips.x, bulletAndClips.y - 1);
		}
	}

	public void SetUI()
	{
		gr.bulletNum.Text = ((int)bulletAndClips.x).ToString();
		gr.clipNum.Text = ((int)bulletAndClips.y).ToString();
	}

	/// <summary>
	/// A full gun for the round; the gun whose model is shown becomes GameUI.wc.
	/// </summary>
	public void Init()
	{
		bulletAndClips = originalBulletAndClips;
		if (thisGun.active)
		{
			gr.gu.wc = this;
			SetUI();
		}
	}
}
