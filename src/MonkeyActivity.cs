/*
 * Drives one monkey through a repeating trip with a NavMeshAgent and an Animator.
 * CalculateDestination is a state machine keyed by monkeyJourney. The monkey walks to a generate
 * point, then to an angle point, then to the target banana. There it takes a basket banana or ends
 * the game, waits 2 to 8 seconds, runs to an angle point and a generate point, drops the banana,
 * and waits 4 to 15 seconds. Update advances the walking legs when the agent slows or stops. Timed
 * Invoke calls advance the waiting steps, and MonkeyHitByObject breaks into the cycle at the
 * run-away leg.
 */
using UnityEngine;

[System.Serializable]
public class MonkeyActivity : MonoBehaviour {
	private NavMeshAgent agent;
	private Animator animator;
		
	private int walkState = Animator.StringToHash("Base Layer.Walking");
	private int runState = Animator.StringToHash("Base Layer.Running");
	
	/// <summary>
	/// Used only in log messages to tell monkeys apart.
	/// </summary>
	public int monkeyNumber;
	
	public GameObject[] generatePoint;
	public GameObject[] angleMonkey;
	
	/// <summary>
	/// Ten acts as a "no previous point" sentinel, since real indices are 0 to 4.
	/// </summary>
	public int iGeneratePoint = 10;
	private int iAngleMonkey = 10;
	
	/// <summary>
	/// Holds the next case to run; CalculateDestination increments it after each leg, so during a
	/// walk it is one more than the leg in progress.
	/// </summary>
	public int monkeyJourney;
	/// <summary>
	/// Records the case that was last run, which Update uses to decide whether a stopped agent
	/// should advance.
	/// </summary>
	public int monkeyJourneyCheck;
	
	public GameObject targetBanana;
	public GameObject[] availableBananas;
	public GameObject bananaInHand;
	
	/// <summary>
	/// Ten means no basket banana is held; values 0 to 9 index availableBananas.
	/// </summary>
	private int pickedBananaNumber = 10;
	
	public GameObject sparkleBanana;
	public GameObject sparkleMonkey;
	
	private Transform targetDestination;
	
	/// <summary>
	/// Set 0.7 seconds after each destination change, so Update cannot advance again while the
	/// agent is still starting to move.
	/// </summary>
	public bool globalFlag;
		
	// Use this for initialization
	public virtual void Start () {
		agent = GetComponent<NavMeshAgent>();
		animator = GetComponent<Animator>();
		
		if(agent == null)
			print("Monkey NavMeshAgent is Null");
		if(animator == null)
			print("Monkey Animator is Null");
		
		animator.SetInteger("ActivityState", 0);
		
		CalculateDestination();
	}
	
	
	// Update is called once per frame
	public virtual void Update () {
		// Above 0.1 the monkey is moving and turns to face its target each frame.
		if(agent.velocity.magnitude > 0.1f) 
		{
			transform.LookAt(targetDestination);
			
			if(agent.velocity.magnitude < 0.3f){
				// These values are the walking legs just issued (after cases 0, 1, 2, 4 and 5).
				// Cases 3 and 6 are waits that advance by Invoke instead.
				if(monkeyJourney == 1 || monkeyJourney == 2 || monkeyJourney == 3 || monkeyJourney == 5 || monkeyJourney == 6){
					if(globalFlag){
						globalFlag = false;
						CalculateDestination();
					}
				}
			}
		} 
		else if(agent.velocity.magnitude == 0)
		{
			// A fully stopped agent advances after the same five legs, identified this time by the
			// case just run.
			if(monkeyJourneyCheck == 0 || monkeyJourneyCheck == 1 || monkeyJourneyCheck == 2 || monkeyJourneyCheck == 4 || monkeyJourneyCheck == 5){
				if(globalFlag){
					globalFlag = false;
					CalculateDestination();
				}
			}
		}
	}
	
	public virtual void ToggleGlobalFlag(){
		globalFlag = true;
	}
	
	/// <summary>
	/// Each call restarts the 0.7-second debounce and cancels any pending timed call, so a hit
	/// during a wait replaces the scheduled step.
	/// </summary>
	public virtual void CalculateDestination(){				
		globalFlag = false;
		CancelInvoke("ToggleGlobalFlag");
		Invoke("ToggleGlobalFlag", 0.7f);
		
		agent.Stop();
		CancelInvoke("CalculateDestination");
		
		animator.SetInteger("ActivityState", 0);
		
		switch(monkeyJourney){
			//GeneratePoint -> AngleMonkey
			case 0:
				pickedBananaNumber = 10;
				
				// With no previous point, any of 0 to 4 is picked. Otherwise one reroll is made on
				// a repeat, so the same point can still come up; for example, previous 2, roll 2,
				// reroll 2.
				if(iGeneratePoint > 9)
					iGeneratePoint = Random.Range(0,5);
				else{
					var newGeneratePoint = Random.Range(0,5);
					if(newGeneratePoint != iGeneratePoint)
						iGeneratePoint = newGeneratePoint;
					else
						iGeneratePoint = Random.Range(0,5);
				}
				
				targetDestination = generatePoint[iGeneratePoint].transform;
				
				transform.LookAt(targetDestination);
				agent.Resume();
						
				agent.SetDestination(targetDestination.position);
				animator.SetInteger("ActivityState", 1);
				
				// Resets speed to 1.5, clearing any boost left from earlier hits.
				AgentIncreaseSpeedByValue(0);
				
				monkeyJourneyCheck = 0;
				monkeyJourney++;
				break;
			
			//AngleMonkey -> TargetBanana
			case 1:
				pickedBananaNumber = 10;
				
				// Generate points 0 to 2 lead to angle points 0 to 3, and points 3 and 4 lead to
				// angle points 4 to 7.
				if(iGeneratePoint < 3) iAngleMonkey = Random.Range(0, 4);
				else iAngleMonkey = Random.Range(4, 8);
				
				// Clears the previous point, so the next case 0 picks freely unless case 5 sets it
				// again.
				iGeneratePoint = 10;
				
				targetDestination = angleMonkey[iAngleMonkey].transform;
					
				transform.LookAt(targetDestination);
				agent.Resume();
				
				agent.SetDestination(targetDestination.position);
				animator.SetInteger("ActivityState", 1);
				
				monkeyJourneyCheck = 1;
				monkeyJourney++;
				break;
			
			//TargetBanana -> TargetFree
			case 2:				
				pickedBananaNumber = 10;
				
				targetDestination = targetBanana.transform;
				
				transform.LookAt(targetDestination);
				agent.Resume();
				
				agent.SetDestination(targetDestination.position);
				animator.SetInteger("ActivityState", 1);
				
				monkeyJourneyCheck = 2;
				monkeyJourney++;
				break;
			
			//TargetFree
			case 3:
				// Calling the toggle while the sparkle is hidden shows it and schedules hiding six
				// seconds later.
				BasketSparklesToggleAuto();
				
				// The check stores the highest-index visible basket banana in pickedBananaNumber,
				// which the lines below use.
				if(CheckAvailableBananasInBasket()){
					print(monkeyNumber + "-Monkey picked banana: "+ pickedBananaNumber);
					GameObject.Find("__SoundsGame").SendMessage("ThrowMsg");
					// The basket banana is hidden, not deactivated, so both basket counters skip
					// it while case 6 can still find it.
					availableBananas[pickedBananaNumber].renderer.enabled = false;
					bananaInHand.renderer.enabled = true;
					Camera.main.gameObject.SendMessage("CountBananas");
				}
				else{
					ChangeScene("GameOver");
				}
				
				animator.SetInteger("ActivityState", 0);
				
				monkeyJourneyCheck = 3;
				monkeyJourney++;
				
				CancelInvoke("CalculateDestination");
				// Nothing moves during this wait; the next step comes from this timer.
				Invoke("CalculateDestination", Random.Range(2f, 8f));
				break;
			
			//TargetBanana -> AngleMonkey
			case 4:
				
				// While running away, any of the eight angle points may be chosen.
				iAngleMonkey = Random.Range(0, 8);
				targetDestination = angleMonkey[iAngleMonkey].transform;
				
				transform.LookAt(targetDestination);
				AgentIncreaseSpeedByValue(1);				
				agent.Resume();
				
				agent.SetDestination(targetDestination.position);
				animator.SetInteger("ActivityState", 2);
				
				monkeyJourneyCheck = 4;
				monkeyJourney++;
				break;
			
			//AngleMonkey -> GeneratePoint
			case 5:
				// Angle points 0 to 3 lead back to generate points 0 to 2, and points 4 to 7 to
				// points 2 to 4, so point 2 is reachable from both sides.
				if(iAngleMonkey < 4) iGeneratePoint = Random.Range(0, 3);
				else iGeneratePoint = Random.Range(2, 5);
				
				targetDestination = generatePoint[iGeneratePoint].transform;
					
				transform.LookAt(targetDestination);
						
				agent.SetDestination(targetDestination.position);
				animator.SetInteger("ActivityState", 2);
				agent.Resume();
				
				monkeyJourneyCheck = 5;
				monkeyJourney++;
				break;
			
			//GeneratePoint
			case 6:	
		
				// The banana is removed for good only if one is held, still shows in the hand, and
				// is still hidden in the basket.
				if(pickedBananaNumber > 9){
				}
				else if(bananaInHand.renderer.enabled == true && availableBananas[pickedBananaNumber].renderer.enabled == false){
						print(monkeyNumber + "-Monkey has taken banana number: "+ pickedBananaNumber);
						GameObject.Find("__SoundsGame").SendMessage("SuccessHitMsg");
						availableBananas[pickedBananaNumber].SetActive(false);
						bananaInHand.renderer.enabled = false;
						Camera.main.gameObject.SendMessage("CountBananas");
						pickedBananaNumber = 10;
				}
				
				animator.SetInteger("ActivityState", 0);
				AgentIncreaseSpeedByValue(0);
				
				iAngleMonkey = 10;
				monkeyJourneyCheck = 6;
				// Restarts the cycle; the timer below runs case 0 after a random 4 to 15 seconds.
				monkeyJourney = 0;
				pickedBananaNumber = 10;
				
				
				CancelInvoke("CalculateDestination");
				Invoke("CalculateDestination", Random.Range(4f, 15f));
				break;
				
			// Reached when monkeyJourney lies outside 0 to 6. State resets as in case 6 and case 0
			// runs at once through the recursive call.
			default:
				print("CalculateDestination - Default case running ---- banana number: "+ pickedBananaNumber);
				if(pickedBananaNumber > 9){
				}
				else if(bananaInHand.renderer.enabled == true && availableBananas[pickedBananaNumber].renderer.enabled == false){
						print(monkeyNumber + "-Monkey has taken banana number: "+ pickedBananaNumber);
						GameObject.Find("__SoundsGame").SendMessage("SuccessHitMsg");
						availableBananas[pickedBananaNumber].SetActive(false);
						bananaInHand.renderer.enabled = false;
						Camera.main.gameObject.SendMessage("CountBananas");
						pickedBananaNumber = 10;
				}
				
				animator.SetInteger("ActivityState", 0);
				AgentIncreaseSpeedByValue(0);
				
				iAngleMonkey = 10;
				monkeyJourneyCheck = 7;
				monkeyJourney = 0;
				pickedBananaNumber = 10;
				CalculateDestination();
				break;
		}//End of Switch Statement
	}//End of CalculateDestination() function 
	
	/// <summary>
	/// A GameOver load first sets game status 5; other scene names just play the click, fade and
	/// load.
	/// </summary>
	public virtual void ChangeScene(string scene){		
		
		if(scene.Equals("GameOver"))
			GameObject.Find("__SettingsGame").SendMessage("SetGameStatus", 5);	
		
		GameObject.Find("__SoundsGame").SendMessage("PlayButtonClickSound");			
		GameObject.Find("FadeInOut").SendMessage("FadeOut");
		Application.LoadLevel(scene);
	}
	
	/// <summary>
	/// Sets the journey to the run-away leg. CalculateDestination adds 0.2 to 0.6 to speed through
	/// case 4, then 0.5 to 0.8 more is added here, so a speed of 1.5 becomes 2.2 to 2.9.
	/// </summary>
	public virtual void MonkeyHitByObject(){
		print( monkeyNumber + "-Rescued banana number: "+ pickedBananaNumber +"    -> MonkeyNumber: "+ monkeyNumber);		
		GameObject.Find("__SoundsGame").SendMessage("HitMsg");
				
		animator.SetInteger("ActivityState", 2);
		
		MonkeySparklesToggleAuto();
		
		monkeyJourney = 4;
		
		CalculateDestination();
		
		AgentIncreaseSpeedByValue(2);
	}
	
	/// <summary>
	/// Cases 1 and 2 add to the current speed, so repeated hits keep raising it until a case 0 or
	/// case 6 reset to 1.5.
	/// </summary>
	public virtual void AgentIncreaseSpeedByValue(int num){
		if(num == 1){
			agent.speed = agent.speed + Random.Range(0.2f, 0.6f);
		}
		else if(num == 2){
			agent.speed = agent.speed + Random.Range(0.5f, 0.8f);
			animator.SetInteger("ActivityState", 2);
		}
		else{
			agent.speed = 1.5f;
		}
	}
	
	/// <summary>
	/// Checks from the last index down. It returns true and records the first banana that is both
	/// active and visible; it returns false with pickedBananaNumber unchanged when none is left.
	/// </summary>
	public virtual bool CheckAvailableBananasInBasket(){
		for(int i = availableBananas.Length-1; i >= 0; i--){
			if(availableBananas[i].activeInHierarchy && availableBananas[i].renderer.enabled == true){
				pickedBananaNumber = i;
				return true;
			}
		}
		
		return false;
	}	
	
	/// <summary>
	/// Each call flips visibility. Showing also schedules a hide after eight seconds, replacing any
	/// pending one.
	/// </summary>
	public virtual void MonkeySparklesToggleAuto(){
		if(sparkleMonkey.activeInHierarchy)
			sparkleMonkey.SetActive(false);
		else{
			sparkleMonkey.SetActive(true);
			CancelInvoke("MonkeySparklesToggleAuto");
			Invoke("MonkeySparklesToggleAuto", 8);	
		}
	}
	
	public virtual void BasketSparklesToggleAuto(){
		if(sparkleBanana.activeInHierarchy)
			sparkleBanana.SetActive(false);
		else{
			sparkleBanana.SetActive(true);
			CancelInvoke("BasketSparklesToggleAuto");
			Invoke("BasketSparklesToggleAuto", 6);	
		}
	}
}//End of class definition ---- MonkeyActivity
