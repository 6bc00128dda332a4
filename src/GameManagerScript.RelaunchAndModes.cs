/*
 * In co-op play, when one player's ship is inactive and the other's is active, a "relaunch in"
 * countdown is shown for the downed player. A coroutine then ticks the countdown down once per
 * second and respawns that player from their pool at their start point. isRelaunching,
 * currentRelaunchWait and CurrentRelaunchWaitMax are shared by both players, so only one relaunch
 * runs at a time. MainGameLoop sends each call to the runner for the current GameMode; the runner
 * starts that mode's coroutine once and calls AddNextPoolSurvival on every call.
 */
using System.Collections;
using TMPro;
using UnityEngine;

namespace TelraVan{

public partial class GameManagerScript : MonoBehaviour
{

	/// <summary>
	/// Handles kept from StartCoroutine so a running countdown can be stopped if both ships go
	/// down.
	/// </summary>
	private Coroutine relaunchP1Routine;
	private Coroutine relaunchP2Routine;

	/// <summary>
	/// Expected to be polled repeatedly; each call reacts to the current active state of both
	/// selected ships.
	/// </summary>
	public void CheckRelaunchStatus()
	{

		if(ControlTypeDetectScript.controlDetectStatic.isCoop)
		{

			
			//Check if p1 ship is not active
			if(!isRelaunching)
			{
				// A countdown starts only when exactly one ship is down; with both down, neither
				// branch starts one.
				if(!TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].gameObject.activeSelf)
				{
					if(TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].gameObject.activeSelf)
					{
						// Every countdown starts from the current max, which grows after each
						// finished relaunch.
						currentRelaunchWait = CurrentRelaunchWaitMax;

						TheBrain.control.P1RelaunchTMP.text = " "+TheBrain.control.CurrentLanguageStringHolder.RelaunchIn +" "+ currentRelaunchWait;

						TheBrain.control.P1RelaunchTMP.gameObject.SetActive(true);
						isRelaunching = true;
						StopCoroutine(RelaunchP1Co());
						relaunchP1Routine = StartCoroutine(RelaunchP1Co());

					}
					
				}
				else
				if(!TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].gameObject.activeSelf)
				{
					if(TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].gameObject.activeSelf)
					{

						currentRelaunchWait = CurrentRelaunchWaitMax;

						TheBrain.control.P2RelaunchTMP.text = TheBrain.control.CurrentLanguageStringHolder.RelaunchIn +" "+ currentRelaunchWait;
						
						TheBrain.control.P2RelaunchTMP.gameObject.SetActive(true);
						isRelaunching = true;
						StopCoroutine(RelaunchP2Co());
						relaunchP2Routine = StartCoroutine(RelaunchP2Co());

					}
				
				}
				else
				if(TheBrain.control.P1RelaunchTMP.gameObject.activeSelf ||
				TheBrain.control.P2RelaunchTMP.gameObject.activeSelf)
				{
					StopCoroutine(RelaunchP1Co());
					StopCoroutine(RelaunchP2Co());
					// Both ships are active here, so any countdown label still showing is hidden.
					TheBrain.control.P1RelaunchTMP.gameObject.SetActive(false);
					TheBrain.control.P2RelaunchTMP.gameObject.SetActive(false);

				}
			
			}
			else
			if(isRelaunching)
			{
				
				// If the surviving ship also goes down mid-countdown, the relaunch is cancelled.
				// isRelaunching stays true, so no new countdown starts from the other branch.
				if(!TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].gameObject.activeSelf &&
				!TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].gameObject.activeSelf)
				{
					if(relaunchP1Routine != null) StopCoroutine(relaunchP1Routine);
					if(relaunchP2Routine != null) StopCoroutine(relaunchP2Routine);
					TheBrain.control.P1RelaunchTMP.gameObject.SetActive(false);
					TheBrain.control.P2RelaunchTMP.gameObject.SetActive(false);

				}

			}

		}

	}

	IEnumerator RelaunchP1Co()
	{
		
		// Decrement happens before the wait, so the label shows the new value a second later. With
		// a max of 15 the label reads 15, then 14, down to 0, taking 15 seconds in all.
		while(currentRelaunchWait > 0)
		{
			
			currentRelaunchWait--;
			yield return new WaitForSeconds(1f);
			TheBrain.control.P1RelaunchTMP.text =" "+TheBrain.control.CurrentLanguageStringHolder.RelaunchIn +" "+ currentRelaunchWait;

		}
		
		if(!TheBrain.control.IsInGameOver)
		{
			// Only the first inactive pool child is used; if every child is active, nothing is
			// spawned.
			for(int i = 0; i < TheBrain.control.P1BombEnderPool.childCount; i++)
			{
				if(!TheBrain.control.P1BombEnderPool.GetChild(i).gameObject.activeSelf)
				{
					TheBrain.control.P1BombEnderPool.GetChild(i).position = TheBrain.control.PlayerOneStartTrans.position;
					TheBrain.control.P1BombEnderPool.GetChild(i).gameObject.SetActive(true);
					break;
				}

			}

		}
		// The selector is switched off and back on after a short delay. The re-enable and the
		// cleanup that follow are skipped if the game ended meanwhile.
		TheBrain.control.P1ShipSelector.gameObject.SetActive(false);
		
		yield return new WaitForSeconds(0.05f);
		
		if(!TheBrain.control.IsInGameOver)
		{
			TheBrain.control.P1ShipSelector.gameObject.SetActive(true);
			// Each completed relaunch makes the next wait 15 seconds longer, for example 15 then
			// 30 then 45.
			CurrentRelaunchWaitMax+=15;
			isRelaunching = false;
			TheBrain.control.P1RelaunchTMP.gameObject.SetActive(false);
		}
		
		

	}

	IEnumerator RelaunchP2Co()
	{
		
		while(currentRelaunchWait > 0)
		{
			
			currentRelaunchWait--;
			yield return new WaitForSeconds(1f);
			TheBrain.control.P2RelaunchTMP.text = TheBrain.control.CurrentLanguageStringHolder.RelaunchIn +" "+ currentRelaunchWait;

		}
		if(!TheBrain.control.IsInGameOver)
		{
		for(int i = 0; i < TheBrain.control.P2BombEnderPool.childCount; i++)
		{
			if(!TheBrain.control.P2BombEnderPool.GetChild(i).gameObject.activeSelf)
			{
				TheBrain.control.P2BombEnderPool.GetChild(i).position = TheBrain.control.PlayerTwoStartTrans.position;
				TheBrain.control.P2BombEnderPool.GetChild(i).gameObject.SetActive(true);
				break;
			}

		}
		}
		TheBrain.control.P2ShipSelector.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.05f);
		if(!TheBrain.control.IsInGameOver)
		{
		TheBrain.control.P2ShipSelector.gameObject.SetActive(true);
		CurrentRelaunchWaitMax+=15;
		isRelaunching = false;
		TheBrain.control.P2RelaunchTMP.gameObject.SetActive(false);
		}
		
	}

	/// <summary>
	/// A GameMode matching none of the cases does nothing.
	/// </summary>
	public void MainGameLoop()
	{

		switch(GameMode)
		{
			case TheBrain.GameMode.ProtectMother:
			RunProtectMotherMode();
			
			break;
			case TheBrain.GameMode.Survival:
			RunSurvivalMode();
			
			break;
			case TheBrain.GameMode.ToTheDeath:
			RunToTheDeathMode();
			
			break;
		}




	}

	public void RunProtectMotherMode()
	{

		// The flag keeps repeated calls from starting the mode coroutine more than once. Nothing
		// shown here resets it.
		if(!RunningGameModeCoroutine)
		{
			if(!TheBrain.control.IsInGameOver)
			{
				HasClearedEnemies = false;

				StopCoroutine(ProtectMotherModeCo());
				StartCoroutine(ProtectMotherModeCo());
				RunningGameModeCoroutine = true;
			}	
		}

		// Runs on every call, even when no coroutine was started or the game is over.
		AddNextPoolSurvival();
		
	}

	public void RunSurvivalMode()
	{
		
		if(!RunningGameModeCoroutine)
		{
			if(!TheBrain.control.IsInGameOver)
			{
				HasClearedEnemies = false;

				StopCoroutine(SurvivalModeCo());
				StartCoroutine(SurvivalModeCo());
				RunningGameModeCoroutine = true;
			}	
		}

		AddNextPoolSurvival();
		

		
	}

	public void RunToTheDeathMode()
	{

		if(!RunningGameModeCoroutine)
		{
			if(!TheBrain.control.IsInGameOver)
			{
				HasClearedEnemies = false;
				StopCoroutine(ToTheDeathModeCo());
				StartCoroutine(ToTheDeathModeCo());
				RunningGameModeCoroutine = true;
			}	
		}

		AddNextPoolSurvival();
		
	}

	

}
}
