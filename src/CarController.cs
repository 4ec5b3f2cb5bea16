/*
 * Drives a WheelCollider vehicle from on-screen pedals. Each frame Update casts a ray from hcamera
 * under the mouse (in the Mac and Windows editors) or under each touch, and turns hits on GasPad,
 * BreakPad, GearPad and joystick into the apply_gas, apply_brakes and gear flags. It then converts
 * those flags into power and brake and writes them to the colliders returned by GetCollider. Start
 * must run first: it places the pads against the screen's right edge, reads the steer and
 * fourwheeldrive preferences, and creates the looping idle AudioSource whose pitch Update ramps
 * with the gas. Pause, SetGameOverWithCrash, isGameStarted and the static TimeController flags
 * gate this work, and an object tagged backpart has only colliders 0 and 1 handled.
 */
using UnityEngine;

public class CarController: MonoBehaviour {

    /// <summary>
    /// Indices 0 and 1 are the steered colliders and get motor torque only in four-wheel drive; 2
    /// and 3 take motor torque whenever the object is not tagged backpart. Each element needs a
    /// WheelCollider, and at least four are needed unless the object is tagged backpart.
    /// </summary>
    public Transform[] wheels;
    /// <summary>
    /// Only the first two are used; they are turned about y to show steering, and never on a
    /// backpart object.
    /// </summary>
    public Transform[] frdisks;
    /// <summary>
    /// Every tyre is spun from the rpm of collider 0 alone, so all tyres turn at the same rate.
    /// </summary>
    public Transform[] tyre;
    GameObject car;
    /// <summary>
    /// Reapplied at the start of every active frame, so Center_of_Mass_Break lasts only for frames
    /// in which the brake is applied.
    /// </summary>
    public Vector3 Center_of_Mass;
	public Vector3 Center_of_Mass_Break;

	/// <summary>
	/// Scales the fixed 0.6 pedal value into motor torque; for example 500 gives 300 forward and
	/// -300 in reverse.
	/// </summary>
	public float enginePower;

	/// <summary>
	/// Rebuilt from zero each active frame; after scaling it holds the motor torque sent to the
	/// driven wheels.
	/// </summary>
	public float power;
	/// <summary>
	/// Brake torque for the current frame, zero unless the brake flag is set.
	/// </summary>
	public float brake;
	/// <summary>
	/// This class only reads steer, copying it each active frame into the steerAngle of colliders 0
	/// and 1.
	/// </summary>
	public float steer;

	private float yamount;

	/// <summary>
	/// Toggled by each tap on GearPad and chooses the sign of power; the GearPad sprite is swapped
	/// in the same step so the two stay matched.
	/// </summary>
	public bool isForwardGear;
	/// <summary>
	/// Only selects which sprite the joystick shows; no torque depends on it.
	/// </summary>
	public bool isjoystickup;

	string gearstring="Forward";

	int keypressed;

	public GameObject GasPad;
	public GameObject BreakPad;
	public GameObject GearPad;
	public GameObject joystick;
	public GameObject timeTextMesh;
	public GameObject excavatorinsand;
	public GameObject sandindumper;

    public float maxSteer = 30f;

    public Sprite gearForward; 
    public Sprite gearReverse;
    public Sprite joyForward;
    public Sprite joyReverse;

    bool front;
    bool back;

	public GameObject excavatorbody;
    private bool apply_gas;
    private bool apply_brakes;
    public Camera hcamera;

    /// <summary>
    /// Replaced in Start by 270 divided by the steer preference; the default of 15 gives 18.
    /// </summary>
    public float divider = 30f;

    private bool isPaused;

    private bool animat;
	private CarController carscript;

	Vector3 v3StartRot;
	private Vector2 v2Axis;
	float fStartAngle;
    private bool flag;
    Vector2 lastMousePosition;

    public float totalRotation;
    bool reachedMaxRotation = false;
    bool isMouseUp = false;

	/// <summary>
	/// Cached once in Start; it picks the mouse branch in the editors and the touch branch
	/// everywhere else.
	/// </summary>
	RuntimePlatform platform;
    RaycastHit hitt;
    public int i;
    RaycastHit hit;
    RaycastHit hit2;
    Ray ray;

    bool isGameOver = false;
    WheelHit whit;
    public bool isFourWheelDrive;
    public bool isGameStart = false;

    /// <summary>
    /// Update sets this back to true once more than 0.5 seconds have passed since timeToCollide.
    /// </summary>
    bool isCollisionEnable = true;
    /// <summary>
    /// The editor horn sounds only while this is false.
    /// </summary>
    bool EngineStart = true;


    void Start()
    {
        isGameStart = true;
		yamount = 0;


		// Interpolation smooths the rendered body between physics steps.
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        timeToCollide = Time.timeSinceLevelLoad;
        isCollisionEnable = true;
        iscollided = false;
        rigidbody.centerOfMass = Center_of_Mass;
        isForwardGear = true;
        isjoystickup = true;
        apply_gas = false;
        apply_brakes = false;

		//Platform checking
		platform = Application.platform;

		carscript = (CarController)transform.GetComponent("CarController");
        flag = false;

        // Each pad is moved to the screen's right edge by converting its world position to screen
        // space, replacing only x and converting back; the z from WorldToScreenPoint keeps the pad
        // at its original depth from the camera. Gas and gear share an offset of 70, while the
        // brake sits further in at 180.
        Vector3 g = hcamera.WorldToScreenPoint(GasPad.transform.position);
        g.x = Screen.width - Utils.getX(70);
        GasPad.transform.position = hcamera.ScreenToWorldPoint(g);

        g = hcamera.WorldToScreenPoint(BreakPad.transform.position);
        g.x = Screen.width - Utils.getX(180);
        BreakPad.transform.position = hcamera.ScreenToWorldPoint(g);
        g = hcamera.WorldToScreenPoint(GearPad.transform.position);
        g.x = Screen.width - Utils.getX(70);
        GearPad.transform.position = hcamera.ScreenToWorldPoint(g);

        // PlayerPrefs.GetInt returns 15 here when no steer value is stored.
        divider = 270f / PlayerPrefs.GetInt("steer", 15);


        // A missing key reads as 0, so four-wheel drive is off until the preference is stored as
        // 1.
        if (PlayerPrefs.GetInt("fourwheeldrive") == 1)
        {
            isFourWheelDrive = true;
        }
        else
        {
            isFourWheelDrive = false;
        }

        handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));
        // Update reads this source's pitch and isPlaying every frame, so it must exist before
        // Update runs; it loops and starts after a two-second delay.
        carIdle_audio = gameObject.AddComponent<AudioSource>();
        carIdle_audio.clip = sound_carIdle;
        carIdle_audio.playOnAwake = false;
        carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
        carIdle_audio.volume = 1f;
        carIdle_audio.loop = true;
        carIdle_audio.PlayDelayed(2);

        raceUp_audio = gameObject.AddComponent<AudioSource>();
        raceUp_audio.clip = sound_raceUp;
        raceUp_audio.playOnAwake = false;
        raceUp_audio.pitch = 0;
    }

    /// <summary>
    /// Sets the flags the opposite way to SoundStop, which also stops the idle loop.
    /// </summary>
    public void SoundPlayOneTime()
    {
        soundPlay = false;
        soundStopFlag = true;
    }

    string previousCollider = string.Empty;
    public void SoundStop()
    {
        carIdle_audio.Stop();
        soundStopFlag = false;
        soundPlay = true;
    }

    public bool soundPlay = true;
    public bool soundStopFlag = true;
    /// <summary>
    /// Passing false makes Update skip all input and zero motor torque every frame.
    /// </summary>
    public void isGameStarted(bool started)
    {
        isGameStart = started;

    }

    public AudioSource carIdle_audio;
    public AudioSource raceUp_audio;
    public AudioClip sound_carIdle;
    public AudioClip sound_raceUp;
    public AudioClip sound_raceDown;
    public AudioClip crashsound;

    /// <summary>
    /// Resets only the gear sprite; isForwardGear keeps its value.
    /// </summary>
    public void Default()
    {
        GearPad.GetComponent<SpriteRenderer>().sprite = gearForward;
        
    }
    float timeToCollide;
    void Update()
	{

        // All input and torque work stops while paused, over, not started, or when the shared time
        // controller reports time-up or pause; the wheels are then left undriven.
        if (!isPaused && !isGameOver && isGameStart && !TimeController.isTimeOver && !TimeController.isGamePaused)
        {

            // Starts as the mouse ray and is replaced by the first touch if there is one; both
            // branches below cast their own rays again.
            ray = hcamera.ScreenPointToRay(Input.mousePosition);
            if (Input.touchCount > 0)
            {
                ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
            }
            rigidbody.centerOfMass = Center_of_Mass;
            // Both pads are laid flat here and tilted 30 degrees about x later only while pressed,
            // so a released pad springs back on the same frame.
            GasPad.transform.localRotation = Quaternion.Euler(0, 0, 0);
            BreakPad.transform.localRotation = Quaternion.Euler(0, 0, 0);


            // power and brake are rebuilt from the flags every frame, while the flags themselves
            // persist across frames until a release clears them.
            power = 0;
            brake = 0;


            // This local i hides the public field of the same name.
            int i = 0;
            Touch touch;
            int tc = Input.touchCount;

            // With no touches on Android or iPhone, both pedals are released so a lifted finger
            // never leaves gas or brake on.
            if (tc == 0)
            {
                //Android Release
                if ((platform == RuntimePlatform.Android) || (platform == RuntimePlatform.IPhonePlayer))
                {
                    power = 0;
                    brake = 0;
                    apply_brakes = false;
                    apply_gas = false;
                }

            }
            // Cleared each frame and set only while the gas pad is pressed; it drives the idle
            // pitch ramp.
            touchDown = false;


            // The Mac and Windows editors take mouse input; every other platform takes the touch
            // branch below.
            if ((platform == RuntimePlatform.OSXEditor) || (platform == RuntimePlatform.WindowsEditor))
            {
                ray = hcamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {


                    // GetMouseButton is true on every frame the button is held, so gas stays
                    // applied and touchDown stays set while pressing.
                    if (Input.GetMouseButton(0))
                    {

                        if (hit.collider.gameObject == hornButton && !EngineStart)
                        {
                            audio.PlayOneShot(hornSound);
                        }
                        if (hit.collider.gameObject == GasPad)
                        {
                            apply_gas = true;
                            apply_brakes = false;
                            touchDown = true;
                        }

                    }

                    // GetMouseButtonDown fires only on the press frame, so one click toggles the
                    // gear once and sets the brake, which then holds until the release below.
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (hit.collider.gameObject == BreakPad)
                        {
                            Debug.Log(hit.collider.gameObject.name);
                            apply_brakes = true;
                            apply_gas = false;
                        }

                        if (hit.collider.gameObject == GearPad)
                        {

                            Debug.Log(hit.collider.gameObject.name);
                            if (isForwardGear)
                            {
                                hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
                            }
                            else
                            {
                                hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
                            }
                            isForwardGear = !isForwardGear;

                        }
                    }

                }
                // A release anywhere, on the pads or off them, lets go of both pedals.
                if (Input.GetMouseButtonUp(0))
                {
                    apply_brakes = false;
                    apply_gas = false;
                }


                if (touchDown)
                {
                    // Pitch climbs 0.01 per frame while gas is held and stops just above 1.4,
                    // about 41 frames from 1.0; with no gas it drops 0.02 per frame while above
                    // 1.0, settling near 1.0 in about 20 frames.
                    if (carIdle_audio.pitch <= 1.4f)
                    {
                        carIdle_audio.pitch += 0.01f;
                    }

                }
                else if (!touchDown)
                {
                    if (carIdle_audio.pitch > 1.0f)
                    {
                        carIdle_audio.pitch -= 0.02f;
                    }
                    else if (carIdle_audio.pitch < 0f)
                    {
                        carIdle_audio.pitch = 0f;
                    }

                }

            }
            else
            {
                // First pass: touches that begin over a control set flags or toggle sprites, and
                // touches that end over either pedal clear both pedals. A finger lifted elsewhere
                // leaves the flags to the no-touch release above or the gas check below.
                for (; i < tc && !isGameOver; i++)
                {
                    touch = Input.GetTouch(i);
                    ray = hcamera.ScreenPointToRay(touch.position);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (touch.phase == TouchPhase.Began)
                        {
                            if (hit.collider.gameObject == hornButton && StartTheCar)
                            {
                                audio.PlayOneShot(hornSound);
                            }
                            if (hit.collider.gameObject == GasPad)
                            {
                                apply_gas = true;
                                apply_brakes = false;
                                touchDown = true;
                            }

                            if (hit.collider.gameObject == BreakPad)
                            {
                                apply_brakes = true;
                                apply_gas = false;
                            }

                            // The joystick is handled only on the touch path; the editor branch
                            // ignores it.
                            if (hit.collider.gameObject == joystick)
                            {
                                if (isjoystickup)
                                {
                                    hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyReverse;
                                }

                                else {
                                    hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyForward;
                                }
                                isjoystickup = !isjoystickup;


                            }

                            if (hit.collider.gameObject == GearPad)
                            {

                                if (isForwardGear)
                                {
                                    hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
                                }
                                else
                                {
                                    hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
                                }
                                isForwardGear = !isForwardGear;

                            }
                        }
                        if (touch.phase == TouchPhase.Ended)
                        {
                            if (hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad)
                            {
                                power = 0;
                                brake = 0;
                                apply_brakes = false;
                                apply_gas = false;
                            }
                        }
                    }
                }
                // Second pass: touchDown is set if any current touch, in any phase, is over
                // GasPad, stopping at the first such touch.
                touchDown = false;
                i = 0;
                for (; i < tc && !isGameOver; i++)
                {

                    touch = Input.GetTouch(i);
                    ray = hcamera.ScreenPointToRay(touch.position);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.gameObject == GasPad)
                        {
                            touchDown = true;
                            break;
                        }
                    }
                }
                // Flags change here only while the idle loop is playing; otherwise only the first
                // pass sets them. Holding gas reasserts apply_gas only while the pitch is still at
                // or below 1.4, and lifting off clears gas only while the pitch is at least 1.0.
                if (carIdle_audio.isPlaying)
                {
                    if (touchDown)
                    {
                        if (carIdle_audio.pitch <= 1.4f)
                        {
                            carIdle_audio.pitch += 0.01f;
                            apply_gas = true;
                            apply_brakes = false;
                        }
                    }
                    else if (carIdle_audio.isPlaying)
                    {
                        if (!touchDown)
                        {
                            if (carIdle_audio.pitch >= 1f)
                            {
                                carIdle_audio.pitch -= 0.02f;
                                power = 0;
                                brake = 0;
                                apply_gas = false;
                            }
                        }
                    }

                }
            }

            // Gas takes precedence: if both flags are set, only gas is applied and no brake torque
            // is produced.
            if (apply_gas)
            {
                GasPad.transform.localRotation = Quaternion.Euler(30, 0, 0);

                if (isForwardGear)
                {
                    power = 0.6f;
                }
                else {
                    power = -0.6f;
                }

            }
            else if (apply_brakes)
            {
                BreakPad.transform.localRotation = Quaternion.Euler(30, 0, 0);
                // The braking centre of mass lasts only for this frame, because the next active
                // frame restores Center_of_Mass first.
                rigidbody.centerOfMass = Center_of_Mass_Break;

                // Brake torque scales with mass: a mass of 1000 gives 50.
                brake = rigidbody.mass * 0.05f;
            }

            // In the brake branch power is still 0, so scaling leaves it 0.
            power = power * enginePower;
            GetCollider(0).steerAngle = steer;
            GetCollider(1).steerAngle = steer;

            // While braking, drive torque is zeroed on every wheel, the front ones driven in
            // four-wheel drive too, so motor and brake do not fight; a "backpart" object has only
            // colliders 0 and 1 driven here.
            if (brake > 0.0f)
            {
                GetCollider(0).brakeTorque = brake;
                GetCollider(1).brakeTorque = brake;
                GetCollider(0).motorTorque = 0;
                GetCollider(1).motorTorque = 0;
                if (gameObject.tag != "backpart")
                {
                    GetCollider(2).brakeTorque = brake;
                    GetCollider(3).brakeTorque = brake;
                    GetCollider(2).motorTorque = 0;
                    GetCollider(3).motorTorque = 0;
                }
            }
            else
            {
                // With no brake, colliders 2 and 3 take power, and 0 and 1 take it only in
                // four-wheel drive; otherwise the front motorTorque is not written here and keeps
                // its last value.
                GetCollider(0).brakeTorque = 0;
                GetCollider(1).brakeTorque = 0;
                if (gameObject.tag != "backpart")
                {
                    GetCollider(2).brakeTorque = 0;
                    GetCollider(3).brakeTorque = 0;
                    GetCollider(2).motorTorque = power;
                    GetCollider(3).motorTorque = power;
                }
                if (isFourWheelDrive)
                {
                    GetCollider(0).motorTorque = power;
                    GetCollider(1).motorTorque = power;
                }
            }



            // Steering preference 0 makes the visible front disks follow the collider steer angle.
            // Any other value turns them by tilt at 20 degrees per unit of acceleration.x, so 0.5
            // gives 10 degrees; the colliders still take steer.
            if (PlayerPrefs.GetInt("steering") == 0)
            {
                if (gameObject.tag != "backpart")
                {
                    frdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle, 0);
                    frdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle, 0);
                }
            }

            else
            {
                if (gameObject.tag != "backpart")
                {
                    frdisks[0].localRotation = Quaternion.Euler(0, Input.acceleration.x * 20, 0);
                    frdisks[1].localRotation = Quaternion.Euler(0, Input.acceleration.x * 20, 0);
                }
            }

            foreach (Transform t in tyre)
            {
                // rpm times 6 is degrees per second (360 per revolution over 60 seconds), so 60
                // rpm turns each tyre 360 degrees a second; deltaTime makes the step per frame.
                t.Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0);
            }

            if ((Time.timeSinceLevelLoad - timeToCollide > 0.5f) && !isCollisionEnable)
            {
                isCollisionEnable = true;
            }
        }
        else
        {
            // While stopped no wheel is driven, even if a pedal was held as it stopped.
            GetCollider(0).motorTorque = 0;
            GetCollider(1).motorTorque = 0;
            if (gameObject.tag != "backpart")
            {
                GetCollider(2).motorTorque = 0;
                GetCollider(3).motorTorque = 0;
            }
        }
    }

    public GameObject StartTheCarText;
    bool StartTheCar = false;
    public AudioClip Carignition;

    public void stopAllSounds()
    {
        
        carIdle_audio.Stop();
    }
    /// <summary>
    /// Looks the WheelCollider up on every call; an index past the end of wheels throws.
    /// </summary>
    WheelCollider GetCollider(int n)
    {
        return wheels[n].gameObject.GetComponent<WheelCollider>();
    }

    /// <summary>
    /// Only logs; no torque is applied.
    /// </summary>
    public void ApplyBreaks()
    {
        Debug.Log(transform.name + " breaks");
    }

    /// <summary>
    /// Both Pause(true) and Pause(false) clear the pedals and apply brake torque of mass times 0.9,
    /// which is 900 for a mass of 1000 and eighteen times the pedal brake. After Pause(false), the
    /// next active Update with no brake sets brake torque back to 0.
    /// </summary>
    public void Pause(bool val)
	{
		isGameFinished = val;
		isPaused = val;
		power = 0;
		brake = 0;
		apply_brakes = false;
		apply_gas = false;

		GetCollider(0).brakeTorque = rigidbody.mass * 0.9f;
		GetCollider(1).brakeTorque = rigidbody.mass * 0.9f;
		GetCollider(0).motorTorque = 0;
		GetCollider(1).motorTorque = 0;
		if (gameObject.tag != "backpart")
		{
			GetCollider(2).brakeTorque = rigidbody.mass * 0.9f;
			GetCollider(3).brakeTorque = rigidbody.mass * 0.9f;
			GetCollider(2).motorTorque = 0;
			GetCollider(3).motorTorque = 0;
		}
	}

	 /// <summary>
	 /// Once true, the gate in Update fails, so input stops and motor torque is zeroed each frame.
	 /// </summary>
	 void SetGameOverWithCrash(bool val){
		isGameOver = val;

    }


    public GameObject hornButton;
    public AudioClip hornSound;


    public float Brake;

    bool iscollided;

    public float forceStrength;

    Texture2D handleTexture;
    void OnCollisionEnter(Collision collision)
    {
    }




    private RaycastHit hitinside;

    void OnCollisionStay(Collision collision)
    {
    }
    bool status;

    bool isGameFinished = false;
    public bool isGameHasMoreTires;

    /// <summary>
    /// These three checks look only at touch 0 and report its phase for the current frame; with no
    /// touches each returns false.
    /// </summary>
    bool isTouchDown()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                return true;
            }
        }

        return false;
    }

    bool isTouchMoved()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                return true;
            }
        }

        return false;
    }

    bool isTouchEnded()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                return true;
            }
        }

        return false;
    }



    /// <summary>
    /// Shared by both touch passes and the pitch ramp within one frame, and cleared at the start of
    /// each.
    /// </summary>
    bool touchDown = false;
}
