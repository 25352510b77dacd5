using UnityEngine;

using UnityEngine.UI;


namespace BRIDAVEX{
    [RequireComponent(typeof(VehicleController))]
	public class VehicleAudio:MonoBehaviour{
		#region Class variables.

		[System.Serializable]
		public class Engine{
			public AudioSource audioSource;
			
			[Space(5)]
			public float idleRpm = 600.0f; // Target RPM when not accelerating.
			public float idlePitch = 0.25f; // Minimum pitch of the loop. Affects RPM, so pitch lerped between idle and max.
			public float idleVolume = 0.4f; // Minimum volume of the loop.
			
			[Space(5)]
			public float maxRpm = 6000.0f; // RPM is mapped from 0 to this value for 0.0-1.0 range.
			public float maxPitch = 1.5f; // Maximum pitch of the loop. Affects RPM, so pitch lerped between idle and max
			public float maxVolume = 0.6f; // Maximum volume of the loop.
			
			[Space(5)]
			public float throttleRpmBoost = 500.0f; // How much RPM can be boosted.
			public float throttleVolumeBoost = 0.4f; // How much volume can be boosted.
			
			[Space(5)]
			public float wheelsToEngineRatio = 16.0f; // Gear ratio from wheels to theoretical RPM.
			public int gears = 5; // Number of manual gears.
			public float gearDownRpm = 2500.0f; // When this RPM is reached while decelerating, and applicable automatic lower than max gear, will downgear.
			public float gearUpRpm = 5000.0f; // Replaces MaxRPM concept for sound in automatic gearbox. Theoretical RPM at which upgear will happen.
			
			[Space(5)]
			public float gearUpRpmRate = 5.0f; // How fast to alter RPM when upgearing. Should be higher than download rate to get the annoying stutter effect of quick upgears.
			public float gearDownRpmRate = 6.0f; // How fast to alter RPM when downgearing. Should be lower than upgear rate to prevent instant downgears while accelerating.
			public float volumeChangeRateUp = 48.0f; // Audio volume change rate when increasing.
			public float volumeChangeRateDown = 16.0f; // Audio volume change rate when decreasing.
		}

		[System.Serializable]
		public class EngineExtras{
			public AudioSource turboAudioSource;
			public float turboMinRpm = 3500.0f;
			public float turboMaxRpm = 5500.0f;
			[Range(0.0f, 3.0f)] public float turboMinPitch = 0.8f;
			[Range(0.0f, 3.0f)] public float turboMaxPitch = 1.5f;
			[Range(0.0f, 1.0f)] public float turboMaxVolume = 1.0f;
			public bool turboRequiresThrottle = true;
		}
		
		[System.Serializable]
		public class Wheels{
			public AudioSource skidAudioSource; // KEEP IN MIND, skidAudioSource.rolloffMode must be 'Linear' for correct distance volume.
			
			[Space(5)]
			public AudioClip bumpAudioClip;
			public float skidMinSlip = 2.0f; // Above this slip (at least one tire) skid starts fading in.
			public float skidMaxSlip = 7.0f; // This slip value (at least one tire over or equal to this) means fully faded-in skid sound.
			
			[Range(0.0f, 3.0f)] public float skidMinPitch = 0.9f;
			[Range(0.0f, 3.0f)] public float skidMaxPitch = 0.8f;
			[Range(0.0f, 1.0f)] public float skidMaxVolume = 0.75f;
			
			// Bump sound will play when vertical wheel movement (force delta) is between these values.
			public float bumpMinForceDelta = 2000.0f;
			public float bumpMaxForceDelta = 18000.0f;
			[Range(0.0f, 1.0f)] public float bumpMinVolume = 0.2f;
			[Range(0.0f, 1.0f)] public float bumpMaxVolume = 0.6f;
		}
		
		[System.Serializable]
		public class Impacts{
			[Space(5)]
			public AudioClip hardImpactAudioClip; // This is used for any impacts, regardless of soft/hard setting of the rigidbody.
			public AudioClip softImpactAudioClip; // If this is set to None, hard impact sound is used. There's an option in VehicleController to set if the body is hard/soft
			public float minSpeed = 0.1f;
			public float maxSpeed = 10.0f;
			[Range(0.0f, 3.0f)] public float minPitch = 0.3f;
			[Range(0.0f, 3.0f)] public float maxPitch = 0.6f;
			[Range(0.0f, 3.0f)] public float randomPitch = 0.2f;
			[Range(0.0f, 1.0f)] public float minVolume = 0.7f;
			[Range(0.0f, 1.0f)] public float maxVolume = 1.0f;
			[Range(0.0f, 1.0f)] public float randomVolume = 0.2f;
		}
		
		[System.Serializable]
		public class Drags{
			public AudioSource hardDragAudioSource;
			public AudioSource softDragAudioSource;
			
			[Space(5)]
			public AudioClip scratchAudioClip; // Scratching off objects on hard impacts.
			
			public float minSpeed = 2.0f; // Will only play above this.
			public float maxSpeed = 20.0f;
			
			[Range(0.0f, 3.0f)] public float minPitch = 0.6f;
			[Range(0.0f, 3.0f)] public float maxPitch = 0.8f;
			[Range(0.0f, 1.0f)] public float minVolume = 0.8f;
			[Range(0.0f, 1.0f)] public float maxVolume = 1.0f;
			
			// Scratch audio: Collision speed > Scratch Min Speed. Last scratch sound with Scratch Min Interval is ignored. Random must pass Scratch Random Threshold.
			// RandomShould be very low for collision testing.
			// These extra checks prevent a spammy sound from the rapidly impacting individual physics objects too close to each other.
			public float scratchRandomThreshold = 0.02f;
			public float scratchMinSpeed = 2.0f;
			public float scratchMinInterval = 0.2f;
			
			[Range(0.0f, 3.0f)] public float scratchMinPitch = 0.7f;
			[Range(0.0f, 3.0f)] public float scratchMaxPitch = 1.1f;
			[Range(0.0f, 1.0f)] public float scratchMinVolume = 0.9f;
			[Range(0.0f, 1.0f)] public float scratchMaxVolume = 1.0f;
		}
		
		[System.Serializable]
		public class Wind{
			public AudioSource windAudioSource;
			
			public float minSpeed = 3.0f; // Will only play above this.
			public float maxSpeed = 30.0f;
			
			[Range(0.0f, 3.0f)] public float minPitch = 0.5f;
			[Range(0.0f, 3.0f)] public float maxPitch = 1.0f;
			[Range(0.0f, 1.0f)] public float maxVolume = 0.5f;
		}
		#endregion

		[Tooltip("AudioSource to be used with the one-time audio effects (impacts, etc)")]
		public AudioSource audioClipTemplate;
        public AudioSource signalSource;
        public AudioSource hornSource;

        [Space(2.0f)]
		public Engine engine = new Engine();
		
		[Space(2.0f)]
		public EngineExtras engineExtras = new EngineExtras();
		
		[Space(2.0f)]
		public Wheels wheels = new Wheels();
		
		[Space(2.0f)]
		public Impacts impacts = new Impacts();
		
		[Space(2.0f)]
		public Drags drags = new Drags();
		
		[Space(2.0f)]
		public Wind wind = new Wind();

		// ADVANCED PARAMS, CHANGE THESE ONLY THROUGH SCRIPT.
		[System.NonSerialized]
		public float skidRatioChangeRate = 40.0f; // How fast will skid increase/decrease. Usually this should be high.
		
		[System.NonSerialized]
		public float dragCutoutSpeed = 0.01f; // If velocity is below this value, audio will cut out. This is best avoided to be 0.0, so that it doesn't sound truncated.
		
		[System.NonSerialized]
		public float turboRatioChangeRate = 8.0f; // Same as with skid, but much less aggressive.
		
		[System.NonSerialized]
		public float wheelsRpmChangeRateLimit = 400.0f; // RPM limit of engine in gear 0, calculated from wheel speed. High value seems better for more impact.

		// Set dynamically.
		private VehicleController m_vehicle;
		/// <summary>
		/// Starting empty makes the first FixedUpdate with wheels build the array.
		/// </summary>
		private WheelAudioData[] m_audioData = new WheelAudioData[0]; // Data for all wheels, here and for 3rd party scripts.

		private float m_engineRpm; // Current engine RPM. Can be accessed through property simulatedEngineRpm.
		private float m_engineThrottleRpm; // RPM added by throttle, used on top of EngineRpm in final 'temporary' RPM calculation, before all clamps, for free revving.
		private float m_engineRpmDamp; // RPM change rate, used with float MoveTowards().
		private float m_wheelsRpm; // RPM calculated from wheels.
		private int m_gear; // Current gear, can be set manually, used for automatic gearbox.
		private int m_lastGear; // Remember last gear, to detect manual/automatic gear change.
		private float m_skidRatio; // Amount of skid (sound-wise).
		private float m_lastScratchTime; // Time of last scratch sound. Can't do sound too often in case of rapid multiple-object collisions.
		private float m_turboRatio; // Amount of turbo (sound-wise).
		private float m_lastTurboDumpTime; // Time of last turbo dump. Can't do sound too often, or too often after last throttle hit.
		private float m_lastThrottleInput; // Last throttle input.
		private float m_lastThrottlePressedTime; // Time of last throttle press. Used for adding delay for dump valve after hitting throttle.

        /* Drift Detection */

        public GameObject ibre_gaz;
        public GameObject ibre_hiz;
        public float ibreX;

        private int tempDrift;
        private bool isDrifting;

        private bool isDriftMode;

        private float driftTime;

        #region Unity functions.
        /// <summary>
        /// While drive wheels exist, DoEngineAudio reassigns the gear every frame, so a value set
        /// here is overwritten on the next Update.
        /// </summary>
        public int simulatedGear{
			get{return m_gear;}
			set{m_gear = value;}
		}
		
		public float simulatedEngineRpm{
			get{return m_engineRpm;}
		}

		private void OnEnable(){
			m_vehicle = GetComponent<VehicleController>();
			// Impact and drag data for DoImpactAudio and DoBodyDragAudio depend on contact
			// processing being on.
			m_vehicle.processContacts = true;
			m_vehicle.onImpact += DoImpactAudio;
			
			// We need this to get combinedTireSlip for skid audio.
			m_vehicle.computeExtendedTireData = true;
			
			// The gear formula needs at least 2 gears: gear 1 is handled separately, and the
			// top-gear branch subtracts (gears - 2) intervals.
			if(engine.gears < 2){
				engine.gears = 2;
			}
			
			// Starting at the upgear rate lets the first RPM approach happen quickly.
			m_engineRpmDamp = engine.gearUpRpmRate; // Start with high damp, doesn't start in idle :)
			m_wheelsRpm = 0.0f; // Start with zero wheel speed.
			
			VerifyAudioSources(); // Support for poolable/persistent audio sources.
		}

		private void OnDisable(){
			m_vehicle.onImpact -= DoImpactAudio;
			StopAudio(engine.audioSource);
			StopAudio(engineExtras.turboAudioSource);
			StopAudio(wheels.skidAudioSource);
			StopAudio(drags.hardDragAudioSource);
			StopAudio(drags.softDragAudioSource);
			StopAudio(wind.windAudioSource);
            StopAudio(signalSource);
            StopAudio(hornSource);
        }

        private void Start()
        {
            if (GameMode.gameType == GameMode.GameType.TimeAttackDrift)
            {
                isDriftMode = true;
                return;
            }
            isDriftMode = false;
        }
		
		private void Update(){
			// Done each frame not to miss any gear changes.
			DoEngineAudio();
			DoEngineExtraAudio();
			
			// These don't require tracking of any additional information.
			DoBodyDragAudio();
			DoWindAudio();
			
			// Uses extended tire data (more expensive), skid is evaluated each frame with average from all wheels for smooth loop fading.
			DoTireAudio();
			
			m_lastGear = m_gear;
			m_lastThrottleInput = m_vehicle.throttleInput;
		}

		private void FixedUpdate(){
			// Fixed, because data updated on fixedupdate.
			if(m_vehicle.wheelData.Length != m_audioData.Length) InitializeAudioData(); // Should happen once.
			// Each wheel updated seperately for more dynamic and interesting sound.
			DoWheelBumpAudio();
		}

		private void InitializeAudioData(){
			m_audioData = new WheelAudioData[m_vehicle.wheelData.Length]; // Array for all wheels.
			for(int i = 0; i < m_audioData.Length; i++) m_audioData[i] = new WheelAudioData(); // Items of new elements.
		}
		#endregion
		
		#region Audio functions.
		private void DoEngineAudio(){
			// --- THEORETICAL ENGINE RPM CALCULATION IN EACH GEAR ---
			
			float averageWheelSpeed = 0.0f;
			int driveWheelCount = 0;
			
			foreach(WheelData data in m_vehicle.wheelData){
				if(data.wheel.drive){
					driveWheelCount++;
					averageWheelSpeed += data.angularVelocity;
				}
			}
			
			// With no drive wheels the method returns before the gauges update, so the needles
			// stay where they were.
			if(driveWheelCount == 0){
				if(engine.audioSource != null) engine.audioSource.Stop(); // No point playing the loop if the engine can't go anywhere.
				return;
			}
			
			averageWheelSpeed /= driveWheelCount; // Radians/second (angularVelocity from WheelCollider).
			// Radians per second times degrees per radian gives degrees per second, and dividing
			// by 6 (360 degrees per turn, 60 seconds per minute) gives RPM. For example, 10 rad/s
			// gives about 95.5 RPM. MoveTowards limits the change to wheelsRpmChangeRateLimit per
			// second.
			m_wheelsRpm = Mathf.MoveTowards(m_wheelsRpm, averageWheelSpeed * Mathf.Rad2Deg/6f, wheelsRpmChangeRateLimit * Time.deltaTime); // Changing toward computed wheel RPM.
			
			float newRpm = m_wheelsRpm * engine.wheelsToEngineRatio;
			float finalRpmToClamp;
			
			// Below 1 wheel RPM in either direction counts as neutral, and the engine sits at
			// idle.
			if(Mathf.Abs(m_wheelsRpm) < 1.0f){ // No gear.
				m_gear = 0;
				finalRpmToClamp = engine.idleRpm + Mathf.Abs(newRpm);
			}
			else{
				if(newRpm >= 0.0f){ // Accelerating - upgears check.
					// First gear is special.
					float firstGearUp = engine.gearUpRpm - engine.idleRpm;
					
					if(newRpm < firstGearUp){ // Not reached upgear in first gear.
						m_gear = 1;
						finalRpmToClamp = newRpm + engine.idleRpm;
					}
					else{ // Regular upgears (when earned).
						float interval = engine.gearUpRpm - engine.gearDownRpm;
						// Example with the defaults idleRpm 600, gearUpRpm 5000, gearDownRpm 2500:
						// firstGearUp is 4400 and interval is 2500, so newRpm 8000 gives 2 + (3600
						// / 2500) = 2 + 1 = gear 3. gearUpRpm must be greater than gearDownRpm,
						// because interval is the divisor here.
						m_gear = 2 + (int)((newRpm - firstGearUp)/interval); // 2+ because gear 1 is first gear, and because gears are integers and this is in brackets.
						
						if(m_gear > engine.gears){ // Highest gear, we don't upgear further.
							m_gear = engine.gears;
							// The top gear does not wrap, so RPM keeps rising until the clamp at
							// maxRpm. With 5 gears and newRpm 14400: 14400 - 4400 - 3 * 2500 +
							// 2500 = 5000.
							finalRpmToClamp = newRpm - firstGearUp - (engine.gears - 2) * interval + engine.gearDownRpm; // Remove RPM for previous gears.
						}
						else{
							// Each gear band starts again at gearDownRpm. With the defaults,
							// newRpm 8000 gives Repeat(3600, 2500) + 2500 = 1100 + 2500 = 3600.
							finalRpmToClamp = Mathf.Repeat(newRpm - firstGearUp, interval) + engine.gearDownRpm;
						}
					}
				}
				else{ // Decelerating - only one gear.
					// Every backward wheel speed maps to the single reverse gear, measured up from
					// idle.
					m_gear = -1;
					finalRpmToClamp = Mathf.Abs(newRpm) + engine.idleRpm;
				}
			}
			
			// Clamp RPM to prevent it from going forever up/down. Safety check.
			finalRpmToClamp = Mathf.Clamp(finalRpmToClamp, 10.0f, engine.maxRpm);

			// m_lastGear is written at the end of Update, so this compares against the previous
			// frame. Reverse (-1) is lower than every forward gear, so entering it uses the
			// downgear rate.
			if(m_gear != m_lastGear) m_engineRpmDamp = m_gear > m_lastGear ? engine.gearUpRpmRate : engine.gearDownRpmRate; // Upgearing or downgearing.
			// Lerp with rate * deltaTime gives an exponential approach. If rate * deltaTime
			// reaches 1, the RPM snaps to the target.
			m_engineRpm = Mathf.Lerp(m_engineRpm, finalRpmToClamp, m_engineRpmDamp * Time.deltaTime);
			
			// Free revving.
			m_engineThrottleRpm = Mathf.Lerp(m_engineThrottleRpm, m_vehicle.throttleInput * engine.throttleRpmBoost, m_engineRpmDamp * Time.deltaTime);


            // ########################################### Rpm Meter ###########################################
            var gazIbreAci = simulatedEngineRpm / Mathf.Rad2Deg;

            // The needle angle is the simulated RPM divided by degrees per radian. For example,
            // 6000 RPM turns it about 104.7 degrees around Z.
            ibre_gaz.transform.localRotation = Quaternion.Euler(ibreX, 180, gazIbreAci);

            // The needle turns one degree per unit of speed * 3.6, so speed 20 gives 72 degrees.
            // Abs keeps reverse speed on the same side of the dial.
            var ibreAci = Mathf.Abs(this.m_vehicle.speed * 3.6f);
            ibre_hiz.transform.localRotation = Quaternion.Euler(ibreX, 180, ibreAci);
            // #################################################################################################


            if (engine.audioSource != null){
				// InverseLerp clamps to 0..1, so throttle RPM above maxRpm cannot push pitch past
				// maxPitch.
				float factorRaw = Mathf.InverseLerp(engine.idleRpm, engine.maxRpm, m_engineRpm + m_engineThrottleRpm);
				ProcessContinuousAudioPitch(engine.audioSource, factorRaw, engine.idlePitch, engine.maxPitch);
				// Throttle boost is added on top of the lerp, so with the defaults full throttle
				// at max RPM gives 0.6 + 0.4 = 1.0. Abs makes reverse throttle boost the volume as
				// well.
				float volume = Mathf.Lerp(engine.idleVolume, engine.maxVolume, factorRaw) + Mathf.Abs(m_vehicle.throttleInput) * engine.throttleVolumeBoost;
				ProcessVolume(engine.audioSource, volume, engine.volumeChangeRateUp, engine.volumeChangeRateDown);
			}
		}
		
		private void DoEngineExtraAudio(){
			// Turbo.
			float requiredTurboRatio = Mathf.InverseLerp(engineExtras.turboMinRpm, engineExtras.turboMaxRpm, m_engineRpm);
			// Clamp01 means negative throttle silences the turbo when throttle is required.
			if(engineExtras.turboRequiresThrottle) requiredTurboRatio *= Mathf.Clamp01(m_vehicle.throttleInput);
			m_turboRatio = Mathf.Lerp(m_turboRatio, requiredTurboRatio, turboRatioChangeRate * Time.deltaTime);
			ProcessContinuousAudio(engineExtras.turboAudioSource, m_turboRatio, engineExtras.turboMinPitch, engineExtras.turboMaxPitch, 0.0f, engineExtras.turboMaxVolume);
		}
		
		private void DoTireAudio(){
			float averageSkidAmount = 0.0f; // Average based on all wheels with valid ground and material for skid audio.

			foreach(WheelData data in m_vehicle.wheelData){
				// Only wheels with no ground material or a Road surface add to the skid amount, so
				// other surfaces stay silent.
				if(data.groundMaterial == null || data.groundMaterial.surfaceType == GroundMaterial.SurfaceType.Road){
					 // With the defaults, a slip of 4.5 adds (4.5 - 2) / 5 = 0.5 for that wheel.
					 averageSkidAmount += Mathf.InverseLerp(wheels.skidMinSlip, wheels.skidMaxSlip, data.combinedTireSlip);
				}
			}
			
			// We want skid to decrease/increase smoothly to its value, mostly to avoid immediately starting/stopping the audio on single wheels.
			m_skidRatio = Mathf.Lerp(m_skidRatio, averageSkidAmount, skidRatioChangeRate * Time.deltaTime);
			
            // Drift mode is read once in Start. Scoring stops once the drift timer reports time
            // over.
            if (isDriftMode && !GameManagerDrift.instance.isTimeOver)
            {
                // tempDrift and driftPoint increase by one per frame while drifting, so the score
                // depends on frame rate. driftTime gives a 2 second grace period before the rating
                // hides.
                if (m_skidRatio > 0.6f && Mathf.Abs(m_vehicle.steerAngle) > 12)
                {
                    isDrifting = true;
                    tempDrift++;
                    GameUIDrift.instance.driftPointText.gameObject.SetActive(true);
                    GameUIDrift.instance.driftText.gameObject.SetActive(true);
                    GameManagerDrift.instance.driftPoint += 1;
                    GameUIDrift.instance.driftPointText.text = "+" + tempDrift.ToString();
                    driftTime = 2;

                    // Ratings by frame count: over 100 is Good, over 250 is Perfect, over 400 is
                    // King.
                    if (tempDrift > 100 &&  tempDrift < 250)
                    {
                        GameUIDrift.instance.driftText.color = colorOrange;
                        GameUIDrift.instance.driftPointText.color = colorOrange;
                        GameUIDrift.instance.driftText.text = "Good Drift";
                    }
                    else if (tempDrift > 250 && tempDrift < 400)
                    {
                        GameUIDrift.instance.driftText.color = Color.green;
                        GameUIDrift.instance.driftPointText.color = Color.green;
                        GameUIDrift.instance.driftText.text = "Perfect Drift !!";
                    }
                    else if (tempDrift > 400)
                    {
                        GameUIDrift.instance.driftText.color = Color.green;
                        GameUIDrift.instance.driftPointText.color = Color.green;
                        GameUIDrift.instance.driftText.text = "Drift King !!!";
                    }
                }
                else
                {
                    if (driftTime > 0)
                    {
                        driftTime -= Time.deltaTime;
                    }

                    // After the grace period the counter and the display return to their neutral
                    // state.
                    if (driftTime <= 0)
                    {
                        GameUIDrift.instance.driftPointText.gameObject.SetActive(false);
                        GameUIDrift.instance.driftText.gameObject.SetActive(false);
                        tempDrift = 0;
                        GameUIDrift.instance.driftText.color = Color.black;
                        GameUIDrift.instance.driftPointText.color = Color.black;
                        GameUIDrift.instance.driftText.text = "Drift";
                        
                    }
                }
            }

            ProcessContinuousAudio(wheels.skidAudioSource, m_skidRatio, wheels.skidMinPitch, wheels.skidMaxPitch, 0.0f, wheels.skidMaxVolume);
        }
		
		private void DoImpactAudio(){
			if(impacts.hardImpactAudioClip != null || impacts.softImpactAudioClip != null){
				float impactVelocity = m_vehicle.localImpactVelocity.magnitude;
				
				// Impacts at or below minSpeed are ignored, and the factor saturates at maxSpeed.
				if(impactVelocity > impacts.minSpeed){
					float factorRaw = Mathf.InverseLerp(impacts.minSpeed, impacts.maxSpeed, impactVelocity);
					AudioClip clip = null;
					
					// Without a soft clip, every impact uses the hard clip.
					if(!impacts.softImpactAudioClip) clip = impacts.hardImpactAudioClip; // If soft impact is set to none, play this one.
					else clip = m_vehicle.isHardImpact ? impacts.hardImpactAudioClip : impacts.softImpactAudioClip;
					
					// The random offsets can push pitch or volume below 0.01, and PlayOneTime
					// drops such calls.
					if(clip) PlayOneTime(clip,
				    	m_vehicle.cachedTransform.TransformPoint(m_vehicle.localImpactPosition),
				    	Mathf.Lerp(impacts.minVolume, impacts.maxVolume, factorRaw) + Random.Range(-impacts.randomVolume, impacts.randomVolume),
				    	Mathf.Lerp(impacts.minPitch, impacts.maxPitch, factorRaw) + Random.Range(-impacts.randomPitch, impacts.randomPitch));
				}
			}
		}
		
		private void DoBodyDragAudio(){
			float dragVelocity = m_vehicle.localDragVelocity.magnitude;
			// Only one drag source gets the velocity. The other gets 0, which is below
			// dragCutoutSpeed, so that source is stopped.
			float hardDragVelocity = m_vehicle.isHardDrag ? dragVelocity : 0.0f;
			float softDragVelocity = m_vehicle.isHardDrag ? 0.0f : dragVelocity; // By default use soft if hard isn't set.
			
			// Scraping.
			ProcessSpeedBasedAudio(drags.hardDragAudioSource, hardDragVelocity, dragCutoutSpeed, drags.minSpeed, drags.maxSpeed, 0.0f, drags.minPitch, drags.maxPitch, drags.minVolume, drags.maxVolume);
			ProcessSpeedBasedAudio(drags.softDragAudioSource, softDragVelocity, dragCutoutSpeed, drags.minSpeed, drags.maxSpeed, 0.0f, drags.minPitch, drags.maxPitch, drags.minVolume, drags.maxVolume);

			// Scaratching.
			if(drags.scratchAudioClip != null && dragVelocity > drags.scratchMinSpeed && m_vehicle.isHardDrag){ // Up here because it depends on drag velocity, unlike the next similar impact function.
				// The random check runs once per frame, so the scratch rate depends on frame rate.
				// At 0.02 and 60 frames per second, about 1.2 checks pass each second before the
				// interval limit applies.
				if(Random.value < drags.scratchRandomThreshold && Time.time - m_lastScratchTime > drags.scratchMinInterval){
					PlayOneTime(drags.scratchAudioClip, m_vehicle.cachedTransform.TransformPoint(m_vehicle.localDragPosition), 
				    	Random.Range(drags.scratchMinVolume, drags.scratchMaxVolume),
				    	Random.Range(drags.scratchMinPitch, drags.scratchMaxPitch));
				
					m_lastScratchTime = Time.time;
				}
			}
		}
		
		private void DoWheelBumpAudio(){
			if(wheels.bumpAudioClip == null) return; // No audio to play at all.
			
			for(int i = 0, l = m_vehicle.wheelData.Length; i < l; i++){
				WheelData wheelData = m_vehicle.wheelData[i];
				WheelAudioData audioData = m_audioData[i];
				
				float deltaDownforce = wheelData.downforce - audioData.lastDownforce;
				audioData.lastDownforce = wheelData.downforce;
				
				// Play one-time bump sound if within range.
				if(deltaDownforce > wheels.bumpMinForceDelta && Time.fixedTime - audioData.lastWheelBumpTime > 0.03f){
					ProcessWheelBumpAudio(deltaDownforce, wheelData.transform.position);
					audioData.lastWheelBumpTime = Time.fixedTime;
				}
			}
		}
		
		private void DoWindAudio(){
			float speed = m_vehicle.cachedRigidbody.velocity.magnitude;
			float speedRatio = Mathf.InverseLerp(wind.minSpeed, wind.maxSpeed, speed);
			ProcessContinuousAudio(wind.windAudioSource, speedRatio, wind.minPitch, wind.maxPitch, 0.0f, wind.maxVolume);
		}
		
		// NOTE! Some audio tips. If you want loops to seem interesting, don't keep the same volume. Change with vehicle speed or add fade-out for second loop part.
		// If you don't do that, the drone will have boring sound nobody wants to listen to for long time :)
		
		// Functions that can be handy.
		private void StopAudio(AudioSource audio){
			if(audio != null) audio.Stop();
		}
		
		private void ProcessContinuousAudio(AudioSource audio, float ratio, float minPitch, float maxPitch, float minVolume, float maxVolume){
			if(audio == null) return;

			audio.pitch = Mathf.Lerp(minPitch, maxPitch, ratio);
			audio.volume = Mathf.Lerp(minVolume, maxVolume, ratio);
			// Playback starts only on an active source, and the loop flag is reapplied every call.
			if(!audio.isPlaying && audio.isActiveAndEnabled) audio.Play();
			audio.loop = true;
		}
		
		private void ProcessContinuousAudioPitch(AudioSource audio, float ratio, float minPitch, float maxPitch){
			if(audio == null) return;
			
			audio.pitch = Mathf.Lerp(minPitch, maxPitch, ratio);
			if(!audio.isPlaying && audio.isActiveAndEnabled) audio.Play();
			audio.loop = true;
		}
		
		/// <summary>
		/// This method has no null check, so callers must pass a non-null source. Volume rises at
		/// changeRateUp and falls at changeRateDown.
		/// </summary>
		private void ProcessVolume(AudioSource audio, float volume, float changeRateUp, float changeRateDown){
			float changeRate = volume > audio.volume ? changeRateUp : changeRateDown;
			audio.volume = Mathf.Lerp(audio.volume, volume, Time.deltaTime * changeRate);
		}



		private void ProcessSpeedBasedAudio(AudioSource audio, float speed, float cutoutSpeed, float minSpeed, float maxSpeed, float cutoutPitch, float minPitch, float maxPitch, float minVolume, float maxVolume){
			if(audio == null) return;
            
			// Below the cutout the loop stops. Between the cutout and minSpeed it fades in from
			// silence. With cutout 0.01 and minSpeed 2, speed 1 gives a ratio of about 0.5.
			if(speed < cutoutSpeed){
				if(audio.isPlaying) audio.Stop(); // Kind of expensive with these.
			}
			else{
				if(speed < minSpeed){
					float ratio = Mathf.InverseLerp(cutoutSpeed, minSpeed, speed);
					audio.pitch = Mathf.Lerp(cutoutPitch, minPitch, ratio);
					audio.volume = Mathf.Lerp(0, minVolume, ratio);
				}
				else{
					float ratio = Mathf.InverseLerp(minSpeed, maxSpeed, speed);
					audio.pitch = Mathf.Lerp(minPitch, maxPitch, ratio);
					audio.volume = Mathf.Lerp(minVolume, maxVolume, ratio);
				}
				if(!audio.isPlaying && audio.isActiveAndEnabled) audio.Play();
				audio.loop = true;
            }
		}
		
		private void ProcessWheelBumpAudio(float suspensionForceDelta, Vector3 position){
			float factorRaw = Mathf.InverseLerp(wheels.bumpMinForceDelta, wheels.bumpMaxForceDelta, suspensionForceDelta);
			PlayOneTime(wheels.bumpAudioClip, position, Mathf.Lerp(wheels.bumpMinVolume, wheels.bumpMaxVolume, factorRaw));
		}
		
		private void PlayOneTime(AudioClip clip, Vector3 position, float volume){
			PlayOneTime(clip, position, volume, 1.0f);
		}
		
		private void PlayOneTime(AudioClip clip, Vector3 position, float volume, float pitch){
			// This guard keeps pitch at least 0.01, so the Destroy delay below never divides by
			// zero.
			if(clip == null || pitch < 0.01f || volume < 0.01f) return; // Get out of here quickly :)
			
			GameObject gameObject;
			AudioSource audio;
			
			if(audioClipTemplate != null){ // Use template for audio settings if set.
                // A cloned template keeps the template's parent, so it stays where it was spawned
                // instead of following the vehicle.
                gameObject = Instantiate(audioClipTemplate.gameObject, position, Quaternion.identity);
                audio = gameObject.GetComponent<AudioSource>();
				gameObject.transform.parent = audioClipTemplate.transform.parent;
			}
			else{ // Nothing specified, just create some audio.
				// The fallback is parented to the vehicle, so it moves with the vehicle.
				gameObject = new GameObject("One audio");
				gameObject.transform.parent = m_vehicle.cachedTransform;
				gameObject.transform.position = position;
				audio = null;
			}
			
			if(audio == null){
				audio = gameObject.AddComponent<AudioSource>();
				// The fallback source is made fully 3D so it is heard at the contact point.
				audio.spatialBlend = 1.0f;
			}
			
			if(audio.isActiveAndEnabled){
				audio.clip = clip;
				audio.volume = volume;
				audio.pitch = pitch;
				audio.dopplerLevel = 0.0f;
				audio.Play();
			}
			
			// The object is destroyed once the clip ends at this pitch, for example a 2 s clip at
			// pitch 0.5 after 4 s. This happens even when the source did not play.
			Destroy(gameObject, clip.length / pitch);
		}

        public void PlaySignalSound()
        {
            // Calling this while the signal is playing restarts it from the beginning.
            signalSource.Play();
        }

        public void StopSignalSound()
        {
            StopAudio(signalSource);
        }

        public void PlayHorn()
        {
            // PlayOneShot lets repeated horn presses overlap instead of restarting.
            hornSource.PlayOneShot(hornSource.clip);
        }
		#endregion
		
		#region Few simple verification functions.
		private void VerifyAudioSources(){
			VerifyAudioSource(ref engine.audioSource);
			VerifyAudioSource(ref engineExtras.turboAudioSource);
			VerifyAudioSource(ref wheels.skidAudioSource);
			VerifyAudioSource(ref drags.hardDragAudioSource);
			VerifyAudioSource(ref drags.softDragAudioSource);
			VerifyAudioSource(ref wind.windAudioSource);
			VerifyAudioSource(ref signalSource);
			VerifyAudioSource(ref hornSource);
		}
		
		private void VerifyAudioSource(ref AudioSource audioSource){
			// A source outside the vehicle's hierarchy is cleared so this component does not drive
			// it.
			if(audioSource != null && !audioSource.transform.IsChildOf(m_vehicle.transform)) audioSource = null;
		}
        #endregion
        private Color32 colorOrange = new Color32(255, 200, 0, 255);
	}
}
