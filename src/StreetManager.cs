/*
 * Builds the scrolling street from pools of Scenery. Each unpaused frame it moves every street
 * section, house, target and pedestrian left by the game speed, then fills gaps. Pedestrians and
 * targets appear after random countdowns drained by speed times 8. Houses and street sections are
 * laid end to end by tracking the right edge of the last placed piece in houseWidth and
 * streetWidth. All positions derive from startPos, set once in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class StreetManager : MonoBehaviour {

	private float pedCount = 0;
	public int minPedDelay = 300;
	public int maxPedDelay = 500;

	private float targetCount = 0;
	public int minTargetDelay = 300;
	public int maxTargetDelay = 500;

	public List<Pedestrian> pedestrians;
	public List<Target> targets;
	public List<Scenery> houses;
	public List<Scenery> streetSections;

	public Vector3 startPos;
	private float yIncrement = 1;
	private float houseWidth;
	private float streetWidth;

	// Use this for initialization
	void Start () {
		// If the top-right corner is at (5, 3), startPos becomes (6.5, -3, 0) and yIncrement -0.3.
		// That places pedestrians at y -2.4, front targets at -2.7, back targets at -2.1 and
		// houses at -1.8.
		startPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height));
		startPos.x *=1.3f;
		startPos.y *=-1;

		yIncrement = startPos.y/10;

		startPos.z = 0;
		// The edges start at -startPos.x, so one house and one street section are placed per frame
		// from the left edge until the screen is filled.
		houseWidth = -startPos.x;
		streetWidth = -startPos.x;
	}
	
	// Update is called once per frame
	void Update () {
		if(GameManager.instance.paused)
			return;

		MoveStreet();

		GeneratePedestrian();
		GenerateHouse();
		GenerateTarget();
		GenerateStreet();
	}

	void MoveStreet(){
		foreach(Scenery streetSection in streetSections){
			streetSection.Move(Vector3.left * GameManager.instance.speed);
		}
		foreach(Scenery house in houses){
			house.Move(Vector3.left * GameManager.instance.speed);
		}
		foreach(Scenery target in targets){
			target.Move(Vector3.left * GameManager.instance.speed);
		}
		foreach(Pedestrian pedestrian in pedestrians){
			pedestrian.Move(Vector3.left * GameManager.instance.speed);
		}
	}

	void GeneratePedestrian(){
		if(pedCount > 0){
			pedCount -= GameManager.instance.speed * 8;
		}
		else{
			pedCount = Random.Range(minPedDelay,maxPedDelay);	

			// This uses the same wrapping search as the other pools, so the starting index itself
			// is skipped.
			int pointer = Random.Range(0,pedestrians.Count);
			int counter = pointer+1;
			if(counter == pedestrians.Count)
				counter = 0;

			Vector3 pos = startPos;
			pos.y -= yIncrement*2;
			while(counter != pointer){
				if(!pedestrians[counter].GetActive()){
					pedestrians[counter].Activate(pos);
					break;
				}
				else{
					counter ++;
					if(counter == pedestrians.Count){
						counter = 0;
					}
				}

			}
			// Reset runs on the pedestrian found, or on the one at pointer when all others are
			// active.
			pedestrians[counter].Reset();
		}
	}

	void GenerateTarget(){
		if(targetCount > 0){
			targetCount -= GameManager.instance.speed * 8;
		}
		else{
			targetCount = Random.Range(minTargetDelay,maxTargetDelay);

			Vector3 pos = startPos;
			string sortingLayer = "FrontStreet";

			pos.y -= yIncrement;
			if(Random.value > 0.5f)
			{
				pos.y -= yIncrement*2;
				sortingLayer = "BackStreet";
			}

			int pointer = Random.Range(0,targets.Count);
			int counter = pointer+1;
			if(counter == targets.Count)
				counter = 0;

			while(counter != pointer){
				if(!targets[counter].GetActive()){
					targets[counter].Activate(pos);
					break;
				}
				else{
					counter ++;
					if(counter == targets.Count){
						counter = 0;
					}
				}
			}

			// The chosen target gets its sorting layer, is activated again at pos, and Reset
			// clears its hit flag and hides its splat; when the search fails, this is the target
			// at pointer.
			targets[counter].ChangeSpriteLayer(sortingLayer);
			targets[counter].Activate(pos);
			targets[counter].Reset();
		}
	}

	void GenerateHouse(){
		houseWidth -= GameManager.instance.speed;

		// At most one house is placed per frame, and only once the edge has scrolled back to
		// startPos.x.
		if(houseWidth > startPos.x)
			return;

		Vector3 pos = startPos;
		pos.y -= yIncrement*4;
		// The house goes at the tracked edge, not at startPos.x, so there are no gaps between
		// houses.
		pos.x = houseWidth;

		int pointer = Random.Range(0,houses.Count);
		int counter = pointer+1;
		if(counter == houses.Count)
			counter = 0;
		
		while(counter != pointer){
			if(!houses[counter].GetActive()){
				houses[counter].Activate(pos);
				break;
			}
			else{
				counter ++;
				if(counter == houses.Count){
					counter = 0;
				}
			}
		}
		// Adding the sprite width makes the next house line up against this one; none was placed
		// if the search came back to the pointer.
		if(counter != pointer)
			houseWidth += houses[counter].GetComponent<SpriteRenderer>().bounds.size.x;
	}

	void GenerateStreet(){
		streetWidth -= GameManager.instance.speed;
		
		if(streetWidth > startPos.x)
			return;
		
		Vector3 pos = startPos;
		// Street sections sit half the screen scale below the origin instead of on a yIncrement
		// row.
		pos.y = -GameManager.instance.screenScale.y/2;
		pos.x = streetWidth;
		
		int pointer = Random.Range(0,streetSections.Count);
		int counter = pointer+1;
		if(counter == streetSections.Count)
			counter = 0;
		
		while(counter != pointer){
			if(!streetSections[counter].GetActive()){
				streetSections[counter].Activate(pos);
				break;
			}
			else{
				counter ++;
				if(counter == streetSections.Count){
					counter = 0;
				}
			}
		}
		// Only a placed section moves the next position on, by that section's own width.
		if(counter != pointer)
			streetWidth += streetSections[counter].GetComponent<SpriteRenderer>().bounds.size.x;
	}
}
