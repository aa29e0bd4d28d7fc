/*
 * Tracks NPC hit points as integers, recomputing the dead flag after each change: zero or below
 * counts as dead. Health is not clamped, so 10 minus 15 gives -5, and setting a positive value
 * clears the flag.
 */
using UnityEngine;

public class NPCHealth {
	private int totalHealth;
	private int currentHealth;
	private bool isDead;
	
	public NPCHealth(int totalHealth){
		this.totalHealth = totalHealth;
		currentHealth = totalHealth;
		isDead = false;
	}
	
	public int getTotalHealth(){
		return totalHealth;
	}
	
	public int getCurrentHealth(){
		return currentHealth;
	}
	
	public void setCurrentHealth(int health){
		currentHealth = health;
		isDead = checkDeathStatus ();
	}
	
	public void reduceHealth(int healthDecrement){
		currentHealth -= healthDecrement;
		isDead = checkDeathStatus ();
	}
	
	public bool getDeathStatus(){
		return isDead;
	}
	
	private bool checkDeathStatus(){
		if (currentHealth <= 0){
			return true;
		}
		return false;
	}
	
}
