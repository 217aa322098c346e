// Stand-in for the EZ GUI toolkit: no drawing; each change of what the screen shows prints one line.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	/// <summary>Puts the panel on screen at x = 0.</summary>
	public void BringIn()
	{
		transform.position = new Vector3(0, transform.position.y, transform.position.z);
		print("panel " + name + " in");
	}

	/// <summary>Moves the panel off screen.</summary>
	public void Dismiss()
	{
		transform.position = new Vector3(Screen.width, transform.position.y, transform.position.z);
		print("panel " + name + " out");
	}
}

public class SpriteText : MonoBehaviour
{
	string text = "";

	public string Text
	{
		get { return text; }
		set
		{
			text = value;
			print("label " + name + " = " + value);
		}
	}
}

public class PackedSprite : MonoBehaviour
{
	public int anim = -1;

	public void PlayAnim(int index)
	{
		anim = index;
		print("sprite " + name + " anim " + index);
	}
}

public class UIStateToggleBtn : MonoBehaviour
{
	public int state;

	public void SetState(int s)
	{
		state = s;
		print("toggle " + name + " = " + s);
	}

	/// <summary>Goes to the next of the two states and returns it.</summary>
	public int ToggleState()
	{
		SetState((state + 1) % 2);
		return state;
	}
}

public class UIScrollList : MonoBehaviour
{
	public int item;

	public void ScrollToItem(int index, float scrollTime)
	{
		item = index;
		print("list " + name + " item " + index);
	}
}

public class UISlider : MonoBehaviour
{
	float value;
	bool hidden;

	public float Value
	{
		get { return value; }
		set
		{
			this.value = value;
			print("slider " + name + " = " + value);
		}
	}

	public void Hide(bool tf)
	{
		hidden = tf;
		print("slider " + name + (tf ? " hidden" : " shown"));
	}

	public bool IsHidden() { return hidden; }
}

public class UIProgressBar : MonoBehaviour
{
	float value = 1;

	public float Value
	{
		get { return value; }
		set
		{
			this.value = value;
			print("bar " + name + " = " + value);
		}
	}
}
