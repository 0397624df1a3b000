/*
 * Holds inspector references for a course difficulty display and contains no logic.
 */
using UnityEngine;

public class CourseDifficultyEntry : MonoBehaviour {

    [Header("Visuals")]
    public GameObject[] courseRatings;

    [Header("Labels")]
    public UILabel difficulty;
}
