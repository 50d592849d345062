using UnityEngine;

// The plant is a gameEntity with an Energy (called waterLevel)                   
// The plant will be able to maintain its state while the energy level is above over half
// If the energy leel goes too low, the plant will start to wither/wilt
public abstract class APlant : AGameEntity
{
	// Describes the plants state
	public enum PlantState {HEALTHY, WILTING};

	// public wariables
	public Energy waterLevel;
	public PlantState curPlantState;
	/// <summary>
	/// Not read by the code in this file.
	/// </summary>
	public bool witherPlantWhenAwake;

	/// <summary>
	/// Used as the approach distance by the watering and switching states.
	/// </summary>
	public float radius = 2;
	public float timeBeforePlantWitherFromNotWatering = 10;
	// protected wariables
	protected float timeSinceLastWatered = 0;

	// Constructor for APlant
	protected APlant () : base() {}

	// Increases the water level, capped at the maximum
	public virtual void IncreaseEnergy (float amount) {
		// Overshoot is clamped, so any surplus water is lost rather than stored.
		waterLevel.current += amount;
		if(waterLevel.current >= waterLevel.maximum)
			waterLevel.current = waterLevel.maximum;
	}
	
	// Decreases the water level, not going below zero
	public virtual void DecreaseEnergy (float amount) {
		// The level never goes below 0, so a large decrease just empties it.
		waterLevel.current -= amount;
		if(waterLevel.current < 0) 
			waterLevel.current = 0;
	}
}
