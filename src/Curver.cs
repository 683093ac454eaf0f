/*
 * Smooths a path through GameObject positions by sampling the Bézier curve that uses them as
 * control points, using de Casteljau's repeated interpolation at evenly spaced t. The curve passes
 * through the first and last points only.
 */
using UnityEngine;
using System.Collections.Generic;

public class Curver : MonoBehaviour {

    static public Vector3[] MakeSmoothCurve(GameObject[] arrayToCurveBefore, float smoothness) {
        Vector3[] arrayToCurve = getVector3FromGameObjectArray(arrayToCurveBefore);
        List<Vector3> points;
        List<Vector3> curvedPoints;
        int pointsLength = 0;
        int curvedLength = 0;

        if (smoothness < 1.0f) { smoothness = 1.0f; }

        pointsLength = arrayToCurve.Length;

        // E.g. 4 points with smoothness 3 give curvedLength 11, so the loop takes 12 samples at t
        // = 0, 1/11, … up to 1.
        curvedLength = (pointsLength * Mathf.RoundToInt(smoothness)) - 1;
        curvedPoints = new List<Vector3>(curvedLength);

        float t = 0.0f;
        for (int pointInTimeOnCurve = 0; pointInTimeOnCurve < curvedLength + 1; pointInTimeOnCurve++) {
            t = Mathf.InverseLerp(0, curvedLength, pointInTimeOnCurve);

            // Each sample starts from a fresh copy, because the reduction below overwrites the
            // points in place until points[0] is on the curve.
            points = new List<Vector3>(arrayToCurve);

            for (int j = pointsLength - 1; j > 0; j--) {
                for (int i = 0; i < j; i++) {
                    points[i] = (1 - t) * points[i] + t * points[i + 1];
                }
            }

            curvedPoints.Add(points[0]);
        }

        return (curvedPoints.ToArray());
    }
    static public Vector3[] getVector3FromGameObjectArray(GameObject[] arrayToCurveBefore) {
        List<Vector3> t = new List<Vector3>();
        foreach (GameObject go in arrayToCurveBefore) {
            t.Add(go.transform.position);
        }
        return t.ToArray();
    }
}
