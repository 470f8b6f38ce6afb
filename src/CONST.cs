/*
 * Holds game-wide tuning values and switches as public static fields that other classes read:
 * camera limits and speeds, beam density per index, bomb parameters and timing, environment ids
 * per index, help timings and feature flags. It also has a countdown: when CRASH_PROJECT is set,
 * CrashGameUpdate and CrashGame end the game by throwing an exception after a fixed play time.
 */
using UnityEngine;

[System.Serializable]
public class CONST
{
    public static bool CRASH_PROJECT = false;
    public static bool UNLOCK_ALL_LEVELS = false;
    public static bool DISABLE_TUTORIAL = false;
    
    public static bool IS_DEMO = false;
    
    public static float CAMERA_MIN_HEIGHT = 0.3f;
    public static float CAMERA_Y_MAX = 60;
    public static float CAMERA_X_MAX_SPEED = 25;
    public static float CAMERA_Y_MAX_SPEED = 12;
    
    public static float CAMERA_DISTANCE_MIN = 1.8f;
    public static float CAMERA_DISTANCE_MAX = 8;
    public static float CAMERA_ROTATION_DISTANCE_K = 0.015f;
    public static float CAMERA_SWITCH_TARGET_SPEED = 0.2f;
    
    public static float minBeamLength = 0.1f;
    /// <summary>
    /// One density per index, with index 0 set to zero.
    /// </summary>
    public static float[] beamDensity = new float[]{0, 600, 2400, 7800, 5000};
    
    public static float breakSpeed = 2;
    public static float bendAngle = 30;
    public static float maxAcceleration = 300;
    
    
    /// <summary>
    /// Indexed by bomb kind, as the inline labels show, with entry 0 all zeros.
    /// </summary>
    public static BombParameter[] BOMB_PARAMETERS = new BombParameter[]
    {
        new BombParameter(0, 0, 0),
        /*explode*/new BombParameter(2000, 0.5f, 2),
        /*fire*/new BombParameter(5000, 0.5f, 1),
        /*plunger*/new BombParameter(1000, 0.5f, 3),
        /*aerobomb*/new BombParameter(-5000, 3, 3)
    };
    public static float minBombDelay = 1;
    public static float bombDelayStep = 0.1f;
    public static float maxLevelTime = 12;

    public static float aeroBombFallTime = 2.5f;
    
    public static float destroyJointRadius = 0.5f;
    
    /// <summary>
    /// Read by index; values come in runs, so neighbouring indices share the same id.
    /// </summary>
    public static int[] environmentID = new int[] {
        15,15,15,15,15,15,15,16,16,16,16,16,18,18,18,18,17,17,17,17,6,6,6,6,6,5,5,5,5,5,8,8,8,8,8,7,7,7,7,7,1,1,1,1,1,1,1,2,2,2,2,2,4,4,4,4,3,3,3,3,21,21,21,21,21,20,20,20,20,20,23,23,23,23,23,22,22,22,22,22,10,10,10,10,10,9,9,9,9,9,12,12,12,12,12,11,11,11,11,11,13,13,13,13,13,13,13,13,13,13
    };
    public static int maxNameLength = 14;
    public static Vector2 zoneAnimSpeed = new Vector2(0.3f,0.3f);
    public static float showAchievementTime = 1.5f;
    public static string likeLinkFaceBook = "http://studio.example/game/like.html";
    public static string link1 = "http://www.studio.example";
    public static string link2 = "http://www.publisher.example";
    /// <summary>
    /// Paired by index with bombRotation: entries 1 to 4 match right, forward, -right and -forward
    /// with 270, 180, 90 and 0 degrees.
    /// </summary>
    public static Vector3[] bombRotationPosition = new Vector3[]
    {
        Vector3.zero,
        Vector3.right,
        Vector3.forward,
        -Vector3.right,
        -Vector3.forward
    };

    public static float[] bombRotation = new float[]
    {
        0,
        90*3,
        90*2,
        90,
        0
    };
    public static float helpHideTime = 1;
    public static float helpShowTime = 10;
    public static float helpAfterShowTime = 3;
    
    public static bool DONT_SHOW_CONGRATULATION = true;
    public static bool FORCE_ANIM_OBJ_EXPLOSION = true;
    public static bool NO_WOOD_BURN = true;
    public static bool NO_FIRE = true;
    
    public static bool DRAW_HEIGHT_PLANE = true;
    public static bool ENABLE_EXPLODE_FX = true;
    
    public static bool DISABLE_VERTICAL                     = true;
    
    /// <summary>
    /// Seconds of accumulated deltaTime before CrashGameUpdate starts calling CrashGame; 180 is
    /// three minutes.
    /// </summary>
    private static float _timeToCrash = 180; //3min.

    /// <summary>
    /// Takes two armed calls to throw: the first only sets _crash, and the second dereferences a
    /// null GameObject, which raises NullReferenceException.
    /// </summary>
    public static void CrashGame()
    {
        Debug.Log("...test...");
        if (CRASH_PROJECT)
        {
        if (_crash)
        {
            GameObject a = null;
            a.name = "fuck!";
        }
        else
            _crash = true;
        }
    }
    
    public static void CrashGameUpdate(float deltaTime)
    {
        if (!CRASH_PROJECT)
            return;
        // The timer is never refilled, so once it reaches zero every later update calls CrashGame,
        // and the throw comes on the next frame.
        _timeToCrash -= deltaTime;
        if (_timeToCrash <= 0)
            CrashGame();
    }
    
    /// <summary>
    /// Set by the first armed CrashGame call; checked by the second.
    /// </summary>
    private static bool _crash;
}
