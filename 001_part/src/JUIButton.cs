/*
 * Fires a punch on click and, with fillBase set, empties an image and refills it as a cooldown
 * whose length depends on the player number.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class JUIButton : MonoBehaviour
{
	public Image imageToFill;
	public bool fillBase;
	public string buttonName;
	public float fillDelay = 20.0f;
	private void Start ()
	{
		SetFillDelay();
	}

	/// <summary>
	/// Player numbers outside 1 to 5 keep the existing value.
	/// </summary>
	void SetFillDelay()
	{
		switch(GameData.GetCurrentPlayerNo())
		{
			case 1:
			{
				fillDelay = 1000.0f;
				break;
			}
			case 2:
			{
				fillDelay = 800.0f;
				break;
			}
			case 3:
			{
				fillDelay = 600.0f;
				break;
			}
			case 4:
			{
				fillDelay = 400.0f;
				break;
			}
			case 5:
			{
				fillDelay = 300.0f;
				break;
			}
		}
	}
	public void OnClick()
	{
		// Clicks are ignored until the refill completes.
		if(fillBase && imageToFill.fillAmount < 1)
			return;

		switch(buttonName)
		{
			case "Fire":
			{
				if(fillBase)
				{
					imageToFill.fillAmount = 0;
					StartCoroutine(StartFillingAgain());
				}
				if(GameManager.instance)
				{
					GameManager.instance.OnFire();
					InputManager.CombatInputEvent(INPUTACTION.PUNCH);
				}
				break;
			}
		}
	}

	IEnumerator StartFillingAgain()
	{
		// Player 1 gets 1001 steps of at least 0.01 s each, so ten seconds or more.
		for(int i = 0; i <= fillDelay;i++)
		{
			imageToFill.fillAmount = i / fillDelay;
			yield return new WaitForSeconds(0.01f);
		}
	}

	private void Update ()
	{
	}
}
