/*
 * Spawns flies and bees as children and recycles a fixed pool of cloud Scenery objects, then
 * scrolls both left on each unpaused frame. Each spawn uses a countdown drained by game speed
 * times a factor and refilled with a random delay. Spawn positions are random points around three
 * quarters across and a quarter up the screen scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickupManager : MonoBehaviour {

	private float dropDelay;
	private float cloudDelay;
	private int maxDelay = 200;
	private int minDelay = 100;

	private int minCloudDelay = 100;
	private int maxCloudDelay = 200;

	public float flySpeed = 1.5f;
	public float maxCloudSize;

	public GameObject fly;
	public GameObject bee;

	public List<Scenery> clouds;


	// Use this for initialization
	void Start () {
		foreach(Scenery cloud in clouds){
			cloud.Deactivate();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(GameManager.instance.paused)
			return;

		DropFly();

		DropCloud();

		MoveFlies();
	}

	void DropFly(){
		if(dropDelay > 0){
			// With speed 1 and a refill of 140, the fly countdown reaches zero after 20 frames.
			dropDelay -= GameManager.instance.speed * 7;
		}
		else{
			dropDelay = Random.Range(minDelay,maxDelay);

			Vector3 pos = new Vector3(GameManager.instance.screenScale.x *0.75f,GameManager.instance.screenScale.y/4);
			// Offsets by up to pos.y in any direction; z is then cleared so the pickup stays on
			// the 2D plane.
			pos += Random.insideUnitSphere*pos.y;
			pos.z = 0;

			GameObject newPickup;
			// Roughly three in four pickups are flies and one in four are bees.
			if(Random.value >= 0.25)
				newPickup = Instantiate(fly,pos,Quaternion.identity) as GameObject;
			else
				newPickup = Instantiate(bee,pos,Quaternion.identity) as GameObject;

			newPickup.transform.parent = transform;
		}
	}

	void DropCloud(){
		if(cloudDelay > 0){
			cloudDelay -= GameManager.instance.speed * 5;
		}
		else{
			cloudDelay = Random.Range(minCloudDelay,maxCloudDelay);
			
			Vector3 pos = new Vector3(GameManager.instance.screenScale.x *0.75f,GameManager.instance.screenScale.y/4);
			pos += Random.insideUnitSphere*pos.y;
			pos.z = 0;
			
			// The search starts after a random index and wraps round, and the starting index
			// itself is never checked. If every other cloud is active, counter ends back at
			// pointer and that cloud is rescaled without being activated.
			int pointer = Random.Range(0,clouds.Count);
			int counter = pointer+1;
			if(counter == clouds.Count)
				counter = 0;
			
			while(counter != pointer){
				if(!clouds[counter].GetActive()){
					clouds[counter].Activate(pos);
					break;
				}
				else{
					counter ++;
					if(counter == clouds.Count){
						counter = 0;
					}
				}
			}

			float cloudScale = Random.Range(1f,maxCloudSize);
			// A negative scale mirrors the cloud on every axis.
			if(Random.value > 0.5f)
				cloudScale *= -1;

			clouds[counter].transform.localScale = cloudScale * Vector3.one;
		}
	}

	void MoveFlies(){
		foreach(Transform child in transform){
			if(child.tag == "Fly"){
				child.Translate(Vector3.left * GameManager.instance.speed * flySpeed);
			}
			if(child.tag == "Bee"){
				child.Translate(Vector3.left * GameManager.instance.speed * flySpeed);
			}
		}
		// Clouds drift at 0.75 of the speed used for pickups and the street.
		foreach(Scenery cloud in clouds){
			cloud.Move(Vector3.left * GameManager.instance.speed * 0.75f);
		}
	}
}
