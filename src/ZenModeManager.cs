using System;
using UnityEngine;
using System.Collections;

public class ZenModeManager : MonoBehaviour
{
	public WindManager windManager;
	public WeaponThrowerScript weaponThrower;

	int currentThrow;
	int throwsBeforeWindChange;

	public UISprite windChangeSprite;

	public int randomWindChangeItemAmountMin = 5;
	public int randomWindChangeItemAmountMax = 11;
	
	public float windChangeDelay = 2.0f;

	void Awake()
	{
		windChangeSprite.enabled = false;
	}

	void Start () 
	{
		//Initialise the wind.
		windManager.SetWindGroup(UnityEngine.Random.Range(0, 5));

		//Determine the amount of throws before the wind changes
		throwsBeforeWindChange = UnityEngine.Random.Range(randomWindChangeItemAmountMin, randomWindChangeItemAmountMax + 1);

		weaponThrower.WindPower = windManager.GetWindPower ();
	}
	
	public void OnThrowWeapon()
	{
		//Count the current throw. If the current throw is above the throws before change, change the wind
		currentThrow++;

		//Determine if the wind should change
		if(currentThrow >= throwsBeforeWindChange)
		{
			//Reset the counters
			currentThrow = 0;

			//Randomise the wind and cound
			windManager.SetWindGroup(UnityEngine.Random.Range(0, 5));
			throwsBeforeWindChange = UnityEngine.Random.Range(randomWindChangeItemAmountMin, randomWindChangeItemAmountMax + 1);

			weaponThrower.WindPower = windManager.GetWindPower();

			StartCoroutine(WindChangingCoroutine());
		}
	}

	IEnumerator WindChangingCoroutine()
	{
		//Stop the throw delay from allowing a throw before the wind has changed
		weaponThrower.StopCoroutine("ThrowDelayCoroutine");
		weaponThrower.CanThrow = false;

		windChangeSprite.enabled = true;

		yield return new WaitForSeconds (windChangeDelay);
		
		windChangeSprite.enabled = false;

		weaponThrower.CanThrow = true;
	}
}
