/*
 * Drives an on-screen steering wheel image and four touch buttons for the car, and shows gear,
 * speed and a level timer. UI events call CarInputButtonPressed and CarInputButtonUnPressed with 0
 * left, 1 right, 2 brake and 3 gas; they record each press and forward it to the CarController
 * touch flags only while input is active. ActiveInput toggles that state, clearing the flags when
 * off and replaying held buttons when on. Update reads the level mode from Main: mode 0 counts
 * elapsed time up, mode 1 counts down from 30 seconds plus bonus and, at zero, changes the camera,
 * disables input and ends timers.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarUIController : MonoBehaviour 
{
	/// <summary>
	/// Track physical presses even while input is off, so ActiveInput(true) can restore buttons
	/// still held.
	/// </summary>
	private bool isButton0;
	private bool isButton1;
	private bool isButton2;
	private bool isButton3;

	public Image imageSteeringWheel;
	public float maxSteeringWheelAngle = 200f;
	public float speedSteeringWheel = 360f;
	private float steeringWheelAngle;

	public Image imagePedalBrake;
	public Image imagePedalGas;

	public Text textGear;
	public Text textSpeed;
	public Text textRpm;
	public Text textTimer;
    CarController carController;
    Main main;
    bool inputIsActive;
    private float timeLeft;
    void Start()
	{
		isButton0 = false;
		isButton1 = false;
		isButton2 = false;
		isButton3 = false;

        // Needs a scene object named "Car" with a CarController and a Main on this same object.
        carController = GameObject.Find("Car").GetComponent<CarController>();
        main          = GetComponent<Main>();

        ActiveInput(false);
    }

	void Update()
    {
        SteeringWheelRotation();

        // Below 100 RPM the gear shows "N".
        if(carController.engineRPM >= 100)
        {
            if(carController.direction == -1) 
            {
                textGear.text = "R";
            }
            else
            {
                textGear.text = (carController.currentGear + 1).ToString();
            }

        }
        else
            textGear.text = "N";

        textSpeed.text = Mathf.RoundToInt(carController.speed).ToString();

        if (main.levelMode[main.level] == 0)
        {
            System.TimeSpan duration = System.TimeSpan.FromSeconds(main.timerGCurTime[1]);
            // Formats as mm:ss.cc; 75.456 seconds shows "01:15.45".
            textTimer.text = duration.Minutes.ToString("00") + ":" + duration.Seconds.ToString("00") + "." + (duration.Milliseconds/10).ToString("00");
        }

        if (main.levelMode[main.level] == 1)
        {
            // With a bonus of 5 and 20 seconds elapsed, 15 seconds remain.
            timeLeft = 30 + main.bonusTime - main.timerGCurTime[1];
            if (timeLeft > 0)
            {
                System.TimeSpan duration = System.TimeSpan.FromSeconds(timeLeft);
                textTimer.text = duration.Minutes.ToString("00") + ":" + duration.Seconds.ToString("00") + "." + (duration.Milliseconds / 10).ToString("00");
            }
            else
            {
                if (main.timerG[1])
                {
                    System.TimeSpan duration = System.TimeSpan.FromSeconds(0);
                    textTimer.text = duration.Minutes.ToString("00") + ":" + duration.Seconds.ToString("00") + "." + (duration.Milliseconds / 10).ToString("00");
                    main.changeCameraStatus("look");
                    ActiveInput(false);
                    main.timerGEnd(1);
                    main.timerGEnd(3);
                }
                else
                {
                    System.TimeSpan duration = System.TimeSpan.FromSeconds(0);
                    textTimer.text = duration.Minutes.ToString("00") + ":" + duration.Seconds.ToString("00") + "." + (duration.Milliseconds / 10).ToString("00");
                }
            }
        }
    }

	/// <summary>
	/// Turns at speedSteeringWheel degrees per second, clamped to plus or minus the max, and with
	/// no button held returns to 0 at the same rate, stopping exactly at 0.
	/// </summary>
	void SteeringWheelRotation()
	{
		if(isButton0)
		{
			steeringWheelAngle += speedSteeringWheel * Time.deltaTime;
			if (steeringWheelAngle > maxSteeringWheelAngle)
				steeringWheelAngle = maxSteeringWheelAngle;
		}
		if(isButton1)
		{
			steeringWheelAngle -= speedSteeringWheel * Time.deltaTime;
			if (steeringWheelAngle < -maxSteeringWheelAngle)
				steeringWheelAngle = -maxSteeringWheelAngle;
		}
		if((!isButton0)&&(!isButton1))
		{
			if(steeringWheelAngle != 0)
			{
				if(steeringWheelAngle > 0)
				{
					steeringWheelAngle -= speedSteeringWheel * Time.deltaTime;
					if (steeringWheelAngle < 0)
						steeringWheelAngle = 0;
				}
				if(steeringWheelAngle < 0)
				{
					steeringWheelAngle += speedSteeringWheel * Time.deltaTime;
					if (steeringWheelAngle > 0)
						steeringWheelAngle = 0;
				}
			}
		}
		imageSteeringWheel.rectTransform.localRotation = Quaternion.Euler( 0, 0, steeringWheelAngle);
	}

	public void CarInputButtonPressed(int val)
	{  
        if (val == 0)
        {
            isButton0 = true;
            if (inputIsActive)
                carController.inputLeft = true;
        }
        if (val == 1)
        {
            isButton1 = true;
            if (inputIsActive)
                carController.inputRight = true;
        }
		if(val == 2)
		{
            isButton2 = true;
			// Pressed pedals fade to alpha 0.3; release restores 0.5.
			Color tempColor = imagePedalBrake.color;
			tempColor.a = 0.3f;
			imagePedalBrake.color = tempColor;
            if (inputIsActive)
                carController.inputDown = true;
		}
		if(val == 3)
		{
            isButton3 = true;
			Color tempColor = imagePedalGas.color;
			tempColor.a = 0.3f;
			imagePedalGas.color = tempColor;
            if (inputIsActive)
                carController.inputUp = true;
		}
	}
	public void CarInputButtonUnPressed(int val)
	{
        if (val == 0)
        {
            isButton0 = false;
            if (inputIsActive)
                carController.inputLeft = false;
        }
        if (val == 1)
        {
            isButton1 = false;
            if (inputIsActive)
                carController.inputRight = false;
        }

        if(val == 2)
		{
            isButton2 = false;
			Color tempColor = imagePedalBrake.color;
			tempColor.a = 0.5f;
			imagePedalBrake.color = tempColor;
            if (inputIsActive)
                carController.inputDown = false;
        }
		if(val == 3)
		{
            isButton3 = false;
			Color tempColor = imagePedalGas.color;
			tempColor.a = 0.5f;
			imagePedalGas.color = tempColor;
            if (inputIsActive)
                carController.inputUp = false;
        }
    }

    public void ActiveInput(bool state)
    {
        if (!state)
        {
            carController.inputLeft = false;
            carController.inputRight = false;
            carController.inputDown = false;
            carController.inputUp = false;
            inputIsActive = false;
        }
        else
        {
            inputIsActive = true;
            if (isButton0)
                carController.inputLeft = true;
            if (isButton1)
                carController.inputRight = true;
            if (isButton2)
                carController.inputDown = true;
            if (isButton3)
                carController.inputUp = true;
        }
    }
}
