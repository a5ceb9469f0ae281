/*
 * Serves as a global registry of static references to the player, its control, input and details,
 * the race managers, camera, mini-map camera and pause controllers, so scripts reach them without
 * scene lookups. Only ais is created here and totalDistance starts at 0; every other reference
 * stays null until some code assigns it.
 */
using UnityEngine;
using System.Collections.Generic;
using EleckTek;

public class GameStaticData 
{
    public static List<GameObject> ais = new List<GameObject>();

    public static float totalDistance;

	public static MotorInfoContainner motorInfo;
	public static MotorCamera motorCamera;
	public static GameObject player;
    public static MotorControl playerControl;
    public static RacingGameKit.Racer_Detail playerDetail;
    public static MotorInputPlayer inputPlayer;

    public static MyRaceManager myRaceManager ;
    public static RacingGameKit.Race_Manager raceManager;

    public static RacePrepare racePrepare;

    public static PauseController pauseController;

    public static PauseController gameDestoryController;

    public static GameObject miniMapCamera;







}
