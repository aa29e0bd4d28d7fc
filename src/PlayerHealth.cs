/// <summary>
/// Plain health counter that is not a component; death is set only through reduceHealth.
/// </summary>
public class PlayerHealth{

	private int currentHealth;
	private int totalhealth;
	private bool isDead;

	public PlayerHealth(int totalhealth){
		this.totalhealth = totalhealth;
		this.currentHealth = totalhealth;
		this.isDead = false;
	}

	// get total health 
	public int getTotalHealth(){
		return this.totalhealth;
	}

	// get Current  health
	public int getCurrentHealth(){
		return this.currentHealth;
	}

	/// <summary>
	/// No clamping and no death re-check, so setting 0 here leaves isDead unchanged.
	/// </summary>
	public void setCurrentHealth(int health){
		this.currentHealth = health;
	}

	// Decrease health
	public void reduceHealth(int healthDecrement){
		// Health can go negative, e.g. 5 minus 15 gives -10. Once at or below 0, later hits are
		// ignored.
		if (this.currentHealth > 0) {
			this.currentHealth -= healthDecrement;
			this.isDead = checkDeathStatus ();
		}

	}

	// increase health by 1
	public void regenerateHealth(){
		// Regeneration stops at a fixed 20, not at totalhealth, and it never clears isDead.
		if (this.currentHealth < 20) {
			this.currentHealth += 1;
		}
	}

	// returns death status
	public bool getDeathStatus(){
		return this.isDead;
	}
		
	// check player has died or not
	private bool checkDeathStatus(){
		if (this.currentHealth <= 0) {
			return true;
		} else {
			return false;
		}
	}

}
