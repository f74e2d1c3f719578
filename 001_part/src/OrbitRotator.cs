/*
 * Spins the planet carousel about its local Y axis from horizontal drags on the planet menu. The
 * spin speed decays each frame, and once it drops below a border value the rotation eases toward
 * the nearest configured planet angle. m_CurrentPlanetEntry tracks the planet in front and is what
 * UseCurrentPlanet and UsePlanet open. UsePlanet can also set a new easing target for Update to
 * reach. Awake sets the static Instance and starts at the last visited planet.
 */
using System;
using System.Linq;
using UnityEngine;

public class OrbitRotator : MonoBehaviour
{
	#region Types
	
	/// <summary>
	/// Pairs a planet with the local Y angle, in degrees, at which it faces the viewer.
	/// </summary>
	[Serializable]
	private class OrbitEntry
	{
		public float Angle;
		public PlanetType PlanetType;
	}
	
	#endregion Types
	
	#region Fields
	/// <summary>
	/// Points to the most recently awakened rotator.
	/// </summary>
	public static OrbitRotator Instance;
	
	/// <summary>
	/// Scales raw drag deltas before they are normalised by screen width.
	/// </summary>
	[SerializeField]
	private float m_SpeedMultiplyer = 100.0f;

	/// <summary>
	/// Each frame, y changes by this value times the current speed. The negative sign reverses the
	/// drag direction.
	/// </summary>
	[SerializeField]
	private float m_RotationSpeed = -4.0f;

	/// <summary>
	/// Speed is multiplied by this each frame without input. With 0.9, ten frames leave about 35%
	/// of the speed.
	/// </summary>
	[SerializeField]
	private float m_SpeedDecay = 0.9f;

	/// <summary>
	/// Below this absolute speed, easing toward a planet angle begins.
	/// </summary>
	[SerializeField]
	private float m_InterpolationBorderSpeed = 0.3f;

	/// <summary>
	/// At full easing, each frame moves this fraction of the remaining gap. With 0.1 that is 10%.
	/// </summary>
	[SerializeField]
	private float m_InterpolationSpeed = 0.1f;

	[SerializeField]
	private OrbitRotator.OrbitEntry[] m_RotateGradations;

	[SerializeField]
	private Vector2 m_CurrentSpeed;

	/// <summary>
	/// Seconds for the easing multiplier to ramp from 0 to 1.
	/// </summary>
	[SerializeField]
	private float m_InterpolationEasing = 1.0f;


	/// <summary>
	/// The accumulated normalised drag must exceed this before a drag starts rotating, so small
	/// jitters are ignored.
	/// </summary>
	[SerializeField]
	private float m_MouseIgnoreDelta = 1f;

	[SerializeField]
	private float m_FingerIgnoreDelta = 1f;


	private Transform m_Transform;
	
	private OrbitRotator.OrbitEntry m_CurrentPlanetEntry;
	
	private float m_InterpolationEasingMultiplier;

	private float m_CurrentInterpolatingAngle;
	
	
	/// <summary>
	/// True once an easing target is chosen. A drag clears it so a new nearest target is picked
	/// afterwards.
	/// </summary>
	private bool m_Interpolating = true;

	private float m_MouseStartDelta;

	private float m_FingerStartDelta;


	private bool m_FingerMoveStarted;

	private bool m_MouseMoveStarted;
	#endregion Fields
	
	#region Methods
	private void Awake()
	{
		Instance = this;
		m_Transform = gameObject.transform;

		OrbitRotator.OrbitEntry closestPlanetEntry;
		float currentAngle = m_Transform.localEulerAngles.y;
		
		// Computes the nearest entry first, but the last-visited planet below replaces it.
		m_CurrentInterpolatingAngle = FindClosestInterpolateAngle(currentAngle, out closestPlanetEntry);
		m_CurrentPlanetEntry = closestPlanetEntry;
		
		m_Interpolating = false;
		m_InterpolationEasingMultiplier = 0.0f;
		
		
		
		// Set needed planet as the current
		OrbitRotator.OrbitEntry lastVisitedEntry = this.m_RotateGradations.FirstOrDefault(x => x.PlanetType == GamePlay.LastVisitedPlanet) ?? new OrbitRotator.OrbitEntry();
		m_CurrentPlanetEntry = lastVisitedEntry;
        Vector3 angles = Vector3.zero;
        angles.y = lastVisitedEntry.Angle;
        m_Transform.localEulerAngles = angles;
	}
	
	public void ShowPlanet(PlanetType planetType)
	{
		OrbitRotator.OrbitEntry planetInfo = this.m_RotateGradations.FirstOrDefault(x => x.PlanetType == planetType) ?? new OrbitRotator.OrbitEntry();
		m_CurrentPlanetEntry = planetInfo;
		m_CurrentInterpolatingAngle = m_CurrentPlanetEntry.Angle;
		m_Interpolating = false;
		m_InterpolationEasingMultiplier = 0.0f;

        Vector3 angles = Vector3.zero;
        angles.y = planetInfo.Angle;
        m_Transform.localEulerAngles = angles;
	}
	
	/// <summary>
	/// The entry angle is shifted by 360 when more than 180 below the current angle, and back by
	/// 360 when more than 180 above it, so the distance is measured across the 0/360 seam.
	/// Example: current 350, entry 10 gives 370, distance 20. It returns null for an empty list.
	/// </summary>
	private float FindClosestInterpolateAngle(float curAngle, out OrbitRotator.OrbitEntry interpolationOrbitEntry)
	{
		float closestAngle = curAngle;
		// Stays null when the array is empty. On ties the earlier entry wins, because the
		// comparison below is strict.
		interpolationOrbitEntry = null;
		
		float minAngleDist = float.MaxValue;
		foreach (var rotateGradation in m_RotateGradations)
		{
			float entryAngle = rotateGradation.Angle;
			if (curAngle-180> entryAngle)
			{
				entryAngle += 360;
			}
			else if (curAngle+180 < entryAngle)
			{
				entryAngle -= 360;
			}
			
			float curAngleDist = Mathf.Abs(curAngle - entryAngle);
			
			if (curAngleDist < minAngleDist)
			{
				minAngleDist = curAngleDist;
				closestAngle = entryAngle;
				interpolationOrbitEntry = rotateGradation;
			}
		}
		
		return closestAngle;
	}
	
	private void Update()
	{
		// While a blocking menu is open, even speed decay and easing pause.
		if (myGUI.IsAnyBlockingMenuActive)
		{
			return;
		}
		
		var currentSpeed = Vector2.zero;
		var isSomethingHappened = false;
		
		if(myGUI.Initialized && myGUI.IsActiveMenu("MenuPlanets"))
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			{
				var touchCount = Input.touches.Length;

				if (touchCount > 0)
				{
					float fingerXDelta = 0f;

					foreach (var fingerTouch in Input.touches)
					{
						// Each finger's contribution is divided by the touch count, so several
						// fingers give their average horizontal movement.
						var speedHorizontal = Time.deltaTime * m_SpeedMultiplyer / touchCount * fingerTouch.deltaPosition.x;

						var speedHorizontalNormalized = speedHorizontal / Screen.width * Const.ScreenWidthNormalized;

						fingerXDelta += speedHorizontalNormalized;
					}

					// Drag accumulates until it passes the ignore threshold, then applies all at
					// once. After that, each frame applies directly until a frame without drag
					// resets the started flag.
					m_FingerStartDelta += fingerXDelta;

					if (m_FingerMoveStarted)
					{
						isSomethingHappened = true;

						currentSpeed.x += fingerXDelta;

						m_FingerStartDelta = 0f;
					}
					else
					{
						if (Math.Abs(m_FingerStartDelta) > m_FingerIgnoreDelta)
						{
							isSomethingHappened = true;

							currentSpeed.x += m_FingerStartDelta;

							m_FingerMoveStarted = true;

							m_FingerStartDelta = 0f;
						}
					}

				}
			}
			else if (Input.GetMouseButton(0))
			{
				var dAxis = Input.GetAxis("Mouse X");

				var speedHorizontal = dAxis * Time.deltaTime * m_SpeedMultiplyer;

				var speedHorizontalNormalized = speedHorizontal / Screen.width * Const.ScreenWidthNormalized;

				m_MouseStartDelta += speedHorizontalNormalized;

				if (m_MouseMoveStarted)
				{
					isSomethingHappened = true;

					// Mouse input assigns the speed rather than adding to it, since only one
					// source feeds it.
					currentSpeed.x = speedHorizontalNormalized;

					m_MouseStartDelta = 0f;
				}
				else
				{
					if (Math.Abs(m_MouseStartDelta) > m_MouseIgnoreDelta)
					{
						isSomethingHappened = true;

						currentSpeed.x = m_MouseStartDelta;

						m_MouseMoveStarted = true;

						m_MouseStartDelta = 0f;
					}
				}
			}
		}

		// Drags take effect only while the planet selection menu exists and the mission selection
		// menu does not.
		if (isSomethingHappened && MenuPlanetSelection.Instance && !MenuMissionSelection.Instance)
		{
			m_Interpolating = false;
			m_CurrentSpeed = currentSpeed;
		}
		else
		{
			m_FingerMoveStarted = false;
			m_MouseMoveStarted = false;

			m_CurrentSpeed *= m_SpeedDecay;

			if (Mathf.Abs(m_CurrentSpeed.x) < m_InterpolationBorderSpeed)
			{
				float currentAngle = m_Transform.localEulerAngles.y;

				// The target is chosen once per settle, so a target set by UsePlanet is kept.
				if (! m_Interpolating)
				{
					OrbitRotator.OrbitEntry closestPlanetEntry;
					m_CurrentInterpolatingAngle = FindClosestInterpolateAngle(currentAngle, out closestPlanetEntry);
					m_CurrentPlanetEntry = closestPlanetEntry;
					
					m_Interpolating = true;
					m_InterpolationEasingMultiplier = 0.0f;
				}


				//fixing to go across the right direction
				float difAngle = m_CurrentInterpolatingAngle - currentAngle;

				if (difAngle > 180)
				{
					m_CurrentInterpolatingAngle -= 360;
				}
				else if (difAngle < -180)
				{
					m_CurrentInterpolatingAngle += 360;
				}


				var curEuler = m_Transform.localEulerAngles;

				m_InterpolationEasingMultiplier = Mathf.Clamp(m_InterpolationEasingMultiplier + Time.deltaTime / m_InterpolationEasing, 0, 1);

				// This is a partial lerp toward the target. With the multiplier at 1, speed 0.1,
				// current 20 and target 0, y becomes 18, so the gap shrinks geometrically.
				curEuler.y = (1 - m_InterpolationEasingMultiplier * m_InterpolationSpeed) * currentAngle
					+ m_InterpolationEasingMultiplier * m_InterpolationSpeed * m_CurrentInterpolatingAngle;

				m_Transform.localEulerAngles = curEuler;
			}
		}


		Vector3 euler = m_Transform.localEulerAngles;

		// Leftover speed is applied after easing, so both can act in the same frame.
		euler.y += m_RotationSpeed * m_CurrentSpeed.x;

		m_Transform.localEulerAngles = euler;
	}
	
	/// <summary>
	/// Opens the mission menu for the planet in front, then logs two selection events.
	/// </summary>
	public void UseCurrentPlanet()
	{
		if (m_CurrentPlanetEntry == null)
		{
			return;
		}
		
		myGUI.HideMenu("MenuPlanets");
		myGUI.Command(iTween.Hash("ActivateMenu", "MenuMissions", "PlanetType", m_CurrentPlanetEntry.PlanetType));

		GlobalStats.Log(FlurryEvents.MainMenu_SelectLevel_SelectPlanet, "Planet", m_CurrentPlanetEntry.PlanetType.ToString());
		
		GlobalStats.Log(FlurryEvents.MainMenu_SelectLevel_Select, "Planet", m_CurrentPlanetEntry.PlanetType.ToString());
	}
	
	/// <summary>
	/// Works only on the planet menu. Tapping the planet already in front opens its missions. Any
	/// other known planet becomes the easing target, which Update reaches once the speed is below
	/// the border value.
	/// </summary>
	public void UsePlanet(PlanetType selectedPlanet)
	{
		if (!myGUI.IsActiveMenu("MenuPlanets"))
		{
			return;
		}
		
		if (m_CurrentPlanetEntry != null &&
			m_CurrentPlanetEntry.PlanetType == selectedPlanet)
		{
			myGUI.HideMenu("MenuPlanets");
			myGUI.Command(iTween.Hash("ActivateMenu", "MenuMissions", "PlanetType", selectedPlanet));
			
			GlobalStats.Log(FlurryEvents.MainMenu_SelectLevel_SelectPlanet, "Planet", selectedPlanet.ToString());
		}
		else
		{
			var planetInfo = m_RotateGradations.FirstOrDefault(rotateGradation => rotateGradation.PlanetType == selectedPlanet);
			
			if (planetInfo == null)
			{
				return;
			}
			
			var currentAngle = m_Transform.localEulerAngles.y;
			var destinationAngle = planetInfo.Angle;
			
			//fixing to go across the right direction
			if (currentAngle-180 > destinationAngle)
			{
				destinationAngle += 360;
			}
			
			m_CurrentInterpolatingAngle = destinationAngle;
			// Set at once, so a second tap on the same planet opens it even before the rotation
			// finishes.
			m_CurrentPlanetEntry = planetInfo;

			m_Interpolating = true;
			m_InterpolationEasingMultiplier = 0.0f;
		}
	}
	#endregion Methods
}
