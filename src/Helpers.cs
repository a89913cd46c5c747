/*
 * Random helpers: integer and float draws from one shared System.Random, plus points on a flat XZ
 * circle around a centre, each limited to a fixed arc of angles.
 */
using UnityEngine;
using System;

public static class Helpers 
{
    // One generator for every call: new ones made close together would share a time seed.
    static System.Random r = new System.Random();

    public static int RandomNumber(int min, int max)
    {
        // max is exclusive: RandomNumber(1, 4) returns 1, 2 or 3.
        return r.Next(min, max);
    }

    public static float RandomNumber(float min, float max)
    {
        return min + (float)r.NextDouble() * (max - min);
    }

    public static Vector3 PointOnCircleOrc(float radius, Vector3 centerPos)
    {
        float angle = UnityEngine.Random.Range(2.2f, 4.7f);

		float x = Mathf.Cos( angle );
		float z = Mathf.Sin( angle );

		Vector3 pos = new Vector3( x, 0, z );
		
		return (pos * radius) + centerPos;
    }

    public static Vector3 PointOnCircleHuman(float radius, Vector3 centerPos)
    {
        // This arc runs from 5.5 rad up to 2π, narrower than the orc arc of 2.2 to 4.7 rad.
        float angle = UnityEngine.Random.Range(5.5f, 2.0f*Mathf.PI);

        float x = Mathf.Cos(angle);
        float z = Mathf.Sin(angle);

        Vector3 pos = new Vector3(x, 0, z);

        return (pos * radius) + centerPos;
    }
}
