/*
 * Shows a countdown above the player's pelvis bone, then resets the game. StartCountdown reveals
 * the text and runs CountdownRoutine, which finds the pelvis; while that reference is set, Update
 * keeps the text pinned to it on screen. At zero the routine hides the text, clears the reference
 * and calls ResetGame without restarting music.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CountdownTimer : MonoBehaviour {

	public Text countdownText;
	public Transform playerPelvis;
	
	private Camera camera;

	private Animator textAnimator;
	
	private float countdownTime = 3f;

	void Awake() {
		textAnimator = GetComponent<Animator>();
		camera = Camera.main;
	}
	
	public void StartCountdown() {
		countdownText.enabled = true;
		// Started by name so that StopCountdown can stop it with the same string.
		StartCoroutine("CountdownRoutine");
	}
	
	public void StopCountdown() {
		countdownText.enabled = false;
		StopCoroutine("CountdownRoutine");
	}
	
	// Countdown Timer UI Loop
	public IEnumerator CountdownRoutine() {
		float countingDownTo = countdownTime;
		float countdownTimer = countdownTime;
		
		playerPelvis = GameObject.FindGameObjectWithTag("Player").transform.Find("COM/Bone_Pelvis");
		
		UpdateCounterPosition();
	
		while (countdownTimer > 0) {
			// With countdownTime 3, "3" shows at once, then "2" and "1" as the timer falls past
			// each value; "0" never shows because the loop ends first.
			if (countdownTimer <= countingDownTo) {
				countdownText.text = string.Empty + countingDownTo;
				textAnimator.SetTrigger("PopUp");
				
				countingDownTo--;
				
				AudioManager.instance.PlaySingle("TimerTick");
			}
			
			countdownTimer -= Time.deltaTime;
			
			yield return null;
		}
		
		countdownText.enabled = false;
		
		playerPelvis = null;
		
		GameMaster.instance.gameLogic.ResetGame(restartMusic:false);
	}
	
	private void UpdateCounterPosition() {
		var screenPos = camera.WorldToScreenPoint(playerPelvis.position);
		// The text sits 75 pixels above the pelvis's screen position.
		transform.position = new Vector3(screenPos.x, screenPos.y + 75f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		if (playerPelvis != null) {
			UpdateCounterPosition();
		}
	}
}
