/*
 * Animates an experience bar that fills over time and levels up when full. AddValue queues
 * experience and works out the level and exp the bar should end on; Update then moves the slider
 * by speed points per second, levelling up each time it reaches the maximum, and snaps to that
 * target once less than 0.01 remains. Level n needs 100 * n points, and UpdateFinalValues runs the
 * same calculation for a given amount without animating.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBarAnimator : MonoBehaviour
{
    public string levelTextPrefix = "Level";
    public string expTextPrefix = string.Empty;

    float delay = 1.0f;
    public float speed = 5.0f;
    
    public Slider slider;

    public Text expText;
    public Text levelText;

    int level = 1;
    
    public Animator[] animators;

    public int targetLevel;
    public int targetExp;

    public int finalLevel;
    public int finalExp;

    float addValueLeft;

    float currentValue;

    bool startedAdding;

    public float GetExp()
    {
        return currentValue;
    }

    public int GetLevel()
    {
        return level;
    }

    public void SetLevelExp(int level, int exp)
    {
        SetLevel(level);
        targetLevel = level;
        // The target is set too, so a later snap to target values lands on this amount.
        currentValue = slider.value = targetExp = exp;
        UpdateLevelText();
    }

    void Awake()
    {
        currentValue = slider.value;
        UpdateLevelText();
    }

    void UpdateLevelText()
    {
        expText.text = ((int)slider.value).ToString() + "/" + slider.maxValue.ToString() + " " + expTextPrefix;
        levelText.text = levelTextPrefix + " " + level;
    }

    void Update()
    {
        if (addValueLeft <= 0.0f) return;
        startedAdding = true;
        

        float last = addValueLeft;
        addValueLeft -= Time.deltaTime * speed;

        if (addValueLeft < 0.01f)
        {
            SkipToTargetValues();
            return;
        }

        // val is the amount drained this frame; with speed 5 and a 0.1 second frame, 0.5 points
        // are added to the bar.
        float val = last - addValueLeft;
        float newVal = currentValue + val;

        slider.value = newVal;

        if (newVal >= slider.maxValue)
        {
            // LevelUp restarts the bar from 0, and the final snap in SkipToTargetValues settles
            // the exact exp.
            LevelUp();
        }
        else
        {
            currentValue = newVal;
        }

        expText.text = ((int)newVal).ToString() + "/" + slider.maxValue.ToString() + " " + expTextPrefix;
    }

    public float GetExpGoal(int newLevel)
    {
        // Negative levels and level 0 both need 0 points; SetLevel keeps the shown level at 1 or
        // above.
        if (newLevel < 0) return 0.0f;

        return 100 * newLevel;
    }

    void SetLevel(int newLevel)
    {
        if (newLevel <= 0)
        {
            newLevel = 1;
        }

        level = newLevel;
        slider.maxValue = GetExpGoal(level);
        UpdateLevelText();
    }

    void ResetExp()
    {
        currentValue = 0.0f;
        slider.value = 0.0f;
    }

    void LevelUp()
    {
        foreach (Animator animator in animators)
        {
            if (animator != null)
            {
                animator.SetTrigger("Level Up");
            }
        }

        SetLevel(level + 1);
        ResetExp();
    }

    public void AddValue(int val)
    {
        // Amounts add up across calls, and the target is recomputed from the bar's current state
        // plus everything still queued.
        addValueLeft += val;
        UpdateTargetValues();
    }

    public void UpdateFinalValues(int val)
    {
        // Stores its result in finalLevel and finalExp and leaves the bar and its targets
        // untouched.
        int tempLevel = level;
        int tempExp = (int)currentValue;

        int newVal = val;
        Debug.Log("new val" + newVal);
        Debug.Log("current" + tempLevel + "exp" + tempExp);
        while (newVal > 0)
        {
            tempExp++;

            if (tempExp >= GetExpGoal(tempLevel))
            {
                tempExp = 0;
                tempLevel++;
            }

            newVal--;
        }

        finalExp = tempExp;
        finalLevel = tempLevel;
        Debug.LogError("current" + tempLevel + "exp" + tempExp);
    }

    void UpdateTargetValues()
    {
        int tempLevel = level;
        int tempExp = (int)currentValue;

        // Only whole points of the queued amount count toward the target.
        int newVal = (int)addValueLeft;

        // Steps one point at a time: at level 1 with 90 exp, adding 30 reaches 100 after ten
        // steps, wraps to 0 at level 2 and ends at 20 exp.
        while (newVal > 0)
        {
            tempExp++;

            if (tempExp >= GetExpGoal(tempLevel))
            {
                tempExp = 0;
                tempLevel++;
            }

            newVal--;
        }

        targetExp = tempExp;
        targetLevel = tempLevel;
    }

    void SkipToTargetValues()
    {
        level = targetLevel;
        addValueLeft = 0.0f;
        slider.maxValue = GetExpGoal(level);
        currentValue = slider.value = targetExp;
        UpdateLevelText();
    }

    public bool FinishedAdding()
    {
        // Returns false until Update has run with something queued, so a check made before the
        // first addition does not report completion.
        if (!startedAdding) return false;
        return addValueLeft <= 0.0f;
    }
}
