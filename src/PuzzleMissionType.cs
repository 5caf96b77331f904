/*
 * Holds a mission's goal kind and target value; only Score is checked separately by the loader.
 */
using UnityEngine;

//Defines each map type
[System.Serializable]
public class PuzzleMissionType
{
    public enum GoalType
    {
        Score = 0,
        SpecialBread = 1,
		Combo = 2,
		Ingredients = 3,
		Jelly = 4,

    }

    public GoalType goalType;
    public int goalValue = 30;
}
