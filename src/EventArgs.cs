/*
 * Payload types for TypeEventSystem events; most carry nothing or a single cup position.
 */
using UnityEngine;

public class GameWin
{
    public GameWin()
    {

    }
}

public class GenerateCube
{
    public int cubeID;
    public GenerateCube()
    {

    }
}

public class RefreshMoneny
{
    /// <summary>
    /// Read from the stored money when the instance is constructed, so it holds the balance at that
    /// moment.
    /// </summary>
    public int moneny = DataManager.Get.Money;
    public RefreshMoneny()
    {

    }
}

public class PourWaterEvent
{
    public PourWaterEvent()
    {

    }
}

public class CupOne { public Vector3 cupPoint; }
public class CupPickUp { public Vector3 cupPoint; }
public class CupDown { public Vector3 cupPoint; }
public class CupDao { public Vector3 cupPoint; }
public class CupFinish { public Vector3 cupPoint; }
