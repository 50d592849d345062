using UnityEngine;
using System.Collections;

/// <summary>
/// A light plant: its light energy sparks nearby light plants in a chain, and its water level sets
/// the flower colour and the spark sound.
/// </summary>
public class LightPlant : APlant
{
	// Serialised Fields
	public bool	randomStartingWaterEnergy = false;
	public Energy lightEnergy;
	public float timePlantDieAfterWitherState;
	private float timeSinceInWitherState = 0f;
	public float sparkRadiusAtMaximumEnergy = 10f;
	public float pulseInterval = 5f;

	// Mebers variables
	private GameObject flowerSpriteObject;
	private GameObject stemSpriteObject;
	private GameObject energyLevelAuraSpriteObject;

	// Member variables for pulse effects
	private float pulseTimer = 0f;

	// Member variables for spark effects
	public float sparkSpeed;
	private float amountOfColourChange = 0;
	private ParticleEmitter myParticleEmitter;
	public AudioClip[] sparkSounds = null;
	private AudioSource	sparkSoundSource = null;
	private bool isProcessingDeathSequence = false;

	void Awake ()
	{
		// Acquire just the flower sprite object component so that we can use it to play the flower sprite animation
		flowerSpriteObject = transform.FindChild("FlowerSprite").gameObject;
		stemSpriteObject = transform.FindChild("StemSprite").gameObject;
		if(!flowerSpriteObject)
		{
			Debug.LogError("I think the game object for the flower sprite is renamed");
		}
		
		// Acquire a reference to the energy level aura sprite so that we can update energy level with some visual cues
		energyLevelAuraSpriteObject = transform.FindChild("LightEnergyAuraSprite").gameObject;
		if(!energyLevelAuraSpriteObject)
		{
			Debug.LogError("I think the game object for the energy level aura sprite is renamed");
		}

		if(randomStartingWaterEnergy)
		{
			waterLevel.current = Random.Range(0.0f, waterLevel.maximum);
		}
		UpdateWaterLevelGraphic();
		UpdateLightLevelGraphic();

		myParticleEmitter = GetComponentInChildren<ParticleEmitter>();
		
		// Scale up
		gameObject.transform.localScale = Vector3.zero;
		// The plant starts at zero scale and springs to full size over 1.5 s.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 1.5f, "delay", 0.01f, "easetype", iTween.EaseType.easeOutElastic));
	}

	public override void Update ()
	{
		// For selection of entity
		if(isPaused) return;
		base.Update();

		// Skipped once dying, so IDLE does not override the DIE animation started in
		// ProcessDeathSequence.
		if(!isProcessingDeathSequence)
		{
			// For animation
			flowerSpriteObject.GetComponent<PackedSprite>().DoAnim("IDLE");
			stemSpriteObject.GetComponent<PackedSprite>().DoAnim("IDLE");
		}

		// Only counts while witherPlantWhenAwake is set; IncreaseEnergy turns it on.
		if(witherPlantWhenAwake)
		{
			// check to see if we waited long enough
			timeSinceLastWatered += Time.deltaTime;
			if(timeSinceLastWatered > timeBeforePlantWitherFromNotWatering)
			{
				if(curPlantState == PlantState.HEALTHY)
				{
					curPlantState = PlantState.WILTING;
					UpdateWaterLevelGraphic();
				}
				// Wither time builds every frame past the watering limit; the plant dies once it
				// reaches timePlantDieAfterWitherState.
				timeSinceInWitherState += Time.deltaTime;

				if(timeSinceInWitherState >= timePlantDieAfterWitherState)
				{
					ProcessDeathSequence();
				}
			}
		}

		// Apply pulse effect
		pulseTimer += Time.deltaTime;
		if(pulseTimer > pulseInterval)
		{
			PulseLightRadius();
			// Subtracting rather than zeroing keeps the leftover time, so pulses stay on a fixed
			// cadence.
			pulseTimer -= pulseInterval;
		}
	}

	public override void IncreaseEnergy(float amount)
	{
		// Overshoot is clamped, as in APlant, so any surplus water is lost rather than stored.
		waterLevel.current += amount;
		if(waterLevel.current >= waterLevel.maximum)
		{
			waterLevel.current = waterLevel.maximum;
		}
		curPlantState = PlantState.HEALTHY;
		timeSinceLastWatered = 0;
		timeSinceInWitherState = 0;
		if(!witherPlantWhenAwake)
		{
			witherPlantWhenAwake = true;
		}

		UpdateWaterLevelGraphic();
	}

	public override void DecreaseEnergy(float amount)
	{
		// Just set this plant to wither
		curPlantState = PlantState.WILTING;
		// This only marks the plant wilting; death follows only when water is already at or below
		// zero.
		if(waterLevel.current <= 0)
		{
			ProcessDeathSequence();
		}
		UpdateWaterLevelGraphic();
	}

	public void IncreaseWaterLevel(float amount)
	{
		waterLevel.current = 33;
	}

	public void IncreaseLightEnergy(float amount)
	{
		// Capped at the maximum only; Spark passes a negative amount to drain light to zero.
		lightEnergy.current += amount;
		if(lightEnergy.current >= lightEnergy.maximum)
		{
			lightEnergy.current = lightEnergy.maximum;
		}

		curPlantState = PlantState.HEALTHY;
		timeSinceLastWatered = 0;
		timeSinceInWitherState = 0;

		UpdateWaterLevelGraphic();
		UpdateLightLevelGraphic();
	}

	/// <summary>
	/// currentGeneration grows by one per hop along the chain; the achievements fire at generations
	/// 2 and 4.
	/// </summary>
	public void Spark(int currentGeneration)
	{
		// Set and update variables
		curPlantState = PlantState.HEALTHY;
		timeSinceLastWatered = 0;
		timeSinceInWitherState = 0;
		UpdateWaterLevelGraphic();

		// If this plant doesn't have any light, rest is not emitted
		if(lightEnergy.current <= 0) return;

		/*
		 * ACHIEVEMENT
		 */
		if(Managers.Achievement.GetAchievement("More than a Seedling").IsFullfilled() == false)
		{
			if(currentGeneration >= 2)
			{
				Managers.Achievement.GetAchievement("More than a Seedling").isFullfilled = true;
			}
		}

		if(Managers.Achievement.GetAchievement("Shine On, You Daisy Diamond").IsFullfilled() == false)
		{
			if(currentGeneration >= 4)
			{
				Managers.Achievement.GetAchievement("Shine On, You Daisy Diamond").isFullfilled = true;
			}
		}

		// Play spark sound
		if(sparkSounds != null) 
		{
			// Index runs from 0 at empty water to 6 at full, so seven clips cover every level; an
			// index past the array gives silence.
			int soundIndex = (int)((waterLevel.current / waterLevel.maximum) * 6);
			// A new sound starts only while sparkSoundSource is null.
			if(sparkSoundSource == null && soundIndex < sparkSounds.Length)
			{
				sparkSoundSource = Managers.Audio.Play(sparkSounds[soundIndex], transform.position, 1.0f, 1.0f, false);
			}
		}

		// Calculate spark speed first, and sparkRadiusInGame that we will be used later
		float sparkSpeed = 35f - (100f / ((currentGeneration - 1) * 2f + 5f));
		// Must be read before the drain below sets light to zero. Example: half light with a
		// maximum radius of 10 gives 5.
		float sparkRadiusInGame = (lightEnergy.current / lightEnergy.maximum) * sparkRadiusAtMaximumEnergy;

		// Consume light energy
		IncreaseLightEnergy(-1.0f * lightEnergy.current);

		// Update particle emitter emitter when sparking
		myParticleEmitter.minEnergy = sparkRadiusInGame / 12f;
		myParticleEmitter.maxEnergy = sparkRadiusInGame / 12f;

		// Set changing of colour of particle when sparking
		Color[] colorAnimation = myParticleEmitter.GetComponent<ParticleAnimator>().colorAnimation;
		// Writes indexes 0 to 4, so the animator needs five colours. All are the same water
		// colour, so particles keep one colour for their whole life.
		colorAnimation[4] = colorAnimation[3] = colorAnimation[2] = colorAnimation[1] = colorAnimation[0] = EnergyToColour(waterLevel.current / waterLevel.maximum);
		myParticleEmitter.GetComponent<ParticleAnimator>().colorAnimation = colorAnimation;
		myParticleEmitter.Emit();

		// Find all light plant in radius
		System.Collections.Generic.List<LightPlant> listOfLightPlant = 
			Generic.GetObjectsOfTypeInRadius<LightPlant>(transform.position, sparkRadiusInGame);

		// Trigger all of them with delay of spark effect
		foreach(LightPlant iter in listOfLightPlant)
		{
			// Check if itself
			if(iter == this) continue;

			/*
		 	* ACHIEVEMENT
		 	*/
			if(Managers.Achievement.GetAchievement("Twiggy Stardust").IsFullfilled() == false)
			{
				// Fires when this plant's water is at most 5% or at least 95% and the neighbour's
				// water is between 62% and 72%.
				if(waterLevel.current / waterLevel.maximum <= 0.05 || waterLevel.current / waterLevel.maximum >= 0.95)
				{
					if(iter.waterLevel.current / iter.waterLevel.maximum >= 0.62 && iter.waterLevel.current / iter.waterLevel.maximum <= 0.72)
					{
						Managers.Achievement.GetAchievement("Twiggy Stardust").isFullfilled = true;
					}
				}
			}

			// If not, spark it
			float delay = (Vector3.Distance(transform.position, iter.transform.position) / sparkSpeed);
			// Started on the neighbour, so destroying that neighbour's LightPlant stops the
			// pending spark.
			iter.StartCoroutine(iter.InvokeSparkFunction(currentGeneration + 1, delay));
		}
	}

	private IEnumerator InvokeSparkFunction(int generation, float time)
	{
		yield return new WaitForSeconds(time);
		Spark(generation);
	}

	private void PulseLightRadius()
	{
		// Get a modifier value for pulse effect
		float ePosition = lightEnergy.current / lightEnergy.maximum;
		// Doubled, so full light scales the aura to twice sparkRadiusAtMaximumEnergy and half
		// light to exactly it.
		ePosition = ePosition * 2;

		// Init something first
		iTween.FadeTo(energyLevelAuraSpriteObject, 1f, 0);
		iTween.ScaleTo(energyLevelAuraSpriteObject, Vector3.zero, 0);

		// Pulse the plant light radius
		iTween.ScaleTo(energyLevelAuraSpriteObject, iTween.Hash("scale", Vector3.one * ePosition * sparkRadiusAtMaximumEnergy, "time", pulseInterval, "delay", 0.1f, "easetype", iTween.EaseType.easeOutQuad)); 
		// The fade ends 0.4 s before the next pulse (0.1 s delay, then interval minus 0.5), so
		// pulseInterval must exceed 0.5.
		iTween.FadeTo(energyLevelAuraSpriteObject, iTween.Hash("alpha", 0f, "time", pulseInterval - 0.5f, "delay", 0.1f)); 
	}

	private void UpdateWaterLevelGraphic()
	{
		// A wilting plant shows black whatever its water level.
		if(curPlantState == PlantState.HEALTHY)
		{
			iTween.ColorTo(flowerSpriteObject, EnergyToColour(waterLevel.current / waterLevel.maximum), 0.7f);
		}
		else if(curPlantState == PlantState.WILTING)
		{
			iTween.ColorTo(flowerSpriteObject, Color.black, 0.7f);
		}
	}

	private void UpdateLightLevelGraphic()
	{
	}

	/// <summary>
	/// Maps 0..1 from red to green to blue and back toward red. Example 0.5 gives (0, 0.5, 0.5).
	/// Values between 0.6666 and 0.6667 give a slightly negative t, which Mathf.Lerp clamps to pure
	/// blue.
	/// </summary>
	private Color EnergyToColour(float normalisedEnergyValue)
	{
		// 0 - 0.333f
		// 255 - 0
		if(normalisedEnergyValue <= 0.3333f)
		{
			float theInverse = Mathf.Lerp(0.0f, 255.0f, (normalisedEnergyValue) / 0.3333f);
			float theNormal = 255.0f - theInverse;
			return new Color(theNormal / 255.0f, theInverse / 255.0f, 0.0f, 1.0f);
		}
		// 1.0f - 0.6666f
		// 0 - 255
		else if(normalisedEnergyValue <= 0.6666f)
		{
			float theNormal = Mathf.Lerp(0.0f, 255.0f, (normalisedEnergyValue - 0.3333f) / 0.3333f);
			float theInverse = 255.0f - theNormal;
			return new Color(0.0f, theInverse / 255.0f, theNormal / 255.0f, 1.0f);
		}
		// 0.6667f - 1.0f
		// 255 - 0
		else
		{
			float theNormal = Mathf.Lerp(0.0f, 255.0f, (normalisedEnergyValue - 0.6667f) / 0.3333f);
			float theInverse = 255.0f - theNormal;
			return new Color(theNormal / 255.0f, 0.0f, theInverse / 255.0f, 1.0f);
		}
	}

	public void HighlightPlant()
	{
		// Get the highlight circle and toggle it on
		GameObject highlightCircle = transform.FindChild("HighlightCircle").gameObject;
		// A scale of 0.3 shows the ring; UnhighlightPlant hides it with zero scale.
		highlightCircle.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
	}

	public void UnhighlightPlant()
	{
		// Get the highlight circle and toggle it off
		GameObject highlightCircle = transform.FindChild("HighlightCircle").gameObject;
		highlightCircle.transform.localScale = Vector3.zero;
	}

	public override void ProcessDeathSequence()
	{
		// This guard makes repeated calls from Update and DecreaseEnergy harmless.
		if(isProcessingDeathSequence == true) return;
		isProcessingDeathSequence = true;

		// flower root "DIE" function
		flowerSpriteObject.GetComponent<PackedSprite>().PlayAnim("DIE");
		
		// stem "DIE" function
		stemSpriteObject.GetComponent<PackedSprite>().PlayAnim("DIE");
		
		// Removing the component stops Update, sparks and its coroutines; the object lingers 2 s
		// so DIE can play.
		Destroy(this);
		Destroy(gameObject, 2);
	}
}
