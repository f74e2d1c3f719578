/*
 * Keeps a lock marker facing the object named "Camera" until its planet unlocks, then moves the
 * marker to x -1000 and stops updating. The unlock check runs once, on the first frame that
 * GameProgress exists. It compares total stars plus bought hammers with the lowest stars_req among
 * the planet's missions. It also unlocks when the mission before the planet's first listed mission
 * code is available.
 */
using static GamePlay;
using UnityEngine;
using System.Linq;


public class PlanetLocker : MonoBehaviour
{
    private bool _checkPassed = false;
    private GameObject _camera;
    private bool _lockExists = true;

	private void Update ()
	{
	    if (!_lockExists)
	    {
	        return;
	    }
        if (_camera == null)
        {
            _camera = GameObject.Find("Camera");
        }
        else
        {
            this.transform.LookAt(_camera.transform.position);
        }

        if (_checkPassed)
        {
            return;
        }

        var gameProgress = GamePlay.GameProgress;
        if (gameProgress == null)
        {
            return;
        }

        var currentStarsCount = gameProgress.GetTotalStars() + GamePlay.BoughtHammers;
        var planetType = transform.parent.GetComponent<ButtonSelectPlanet>().PlanetType;

	    // If the planet has no missions, int.MaxValue remains and the star test cannot pass.
	    var requestedStarsCount = int.MaxValue;
	    foreach (var mission in GameSettings.settings.system.mission_list.Where(x => x.planet == planetType))
	    {
	        if (requestedStarsCount > mission.stars_req)
	        {
	            requestedStarsCount = mission.stars_req;
	        }
	    }

	    if (currentStarsCount >= requestedStarsCount)
	    {
	        _lockExists = false;
	        transform.position = new Vector3(-1000, 0, 0);
	    }
		else
		{
			var levelZeroMission = GameSettings.settings.system.mission_list.FirstOrDefault(x => x.planet == planetType);
			if (levelZeroMission != null && GamePlay.GameProgress.IsMissionAvailable(planetType, levelZeroMission.code - 1))
			{
				_lockExists = false;
				transform.position = new Vector3(-1000, 0, 0);
			}
		}

        _checkPassed = true;
	}
}
