/*
 * A serializable level goal made of a type and separate target fields for collectables, jumps and
 * a minutes-and-seconds time. The private Is*Condition predicates make the inspector show only the
 * fields for the current goalType. CompareCondition tests a player's result against the stored
 * goal, with timer goals converted through Utilities.TimeToFloat.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[System.Serializable]
public class Condition 
{
    [LabelText("Type"), LabelWidth(35)]
    [HorizontalGroup("Title")]
    public ConditionTypes goalType;

    #region Collectable
        /// <summary>
        /// MinValue and MaxValue limit only inspector input; the constructors accept any value.
        /// </summary>
        [MinValue(0)]
        [LabelText("Goal"), LabelWidth(30)]
        [HorizontalGroup("Goal"), ShowIf("IsCollectableCondition")]
        public int collectableGoal;
    #endregion //Collectable

    #region Jump
        [MinValue(0)]
        [LabelText("Goal"), LabelWidth(30)]
        [HorizontalGroup("Goal"), ShowIf("IsJumpCondition")]
        public int jumpGoal;
    #endregion //Jump
    
    #region Timer
        [MinValue(0), MaxValue(60)]
        [HorizontalGroup("Goal"), ShowIf("IsTimerCondition")]
        [LabelText("Min"), LabelWidth(30)]
        public float timerMinGoal;

        [MinValue(0), MaxValue(60)]
        [HorizontalGroup("Goal"), ShowIf("IsTimerCondition")]
        [LabelText("Sec"), LabelWidth(30)]
        public float timerSecGoal;
    #endregion //Timer

    #region Constructor
    public Condition() 
    {
        this.goalType = ConditionTypes.Collectable;
        this.collectableGoal = 0;
        this.jumpGoal = 0;
        this.timerMinGoal = 0;
        this.timerSecGoal = 0;
    }

    /// <summary>
    /// The timer parameters are int while the fields are float, so this constructor can set only
    /// whole minutes and seconds.
    /// </summary>
    public Condition(ConditionTypes goalType, int collectableGoal = 0, int jumpGoal = 0, int timerMinGoal= 0, int timerSecGoal = 0) 
    {
        this.goalType = goalType;
        this.collectableGoal = collectableGoal;
        this.jumpGoal = jumpGoal;
        this.timerMinGoal = timerMinGoal;
        this.timerSecGoal = timerSecGoal;
    }
    #endregion //Constructor

    #region Functions
    /// <summary>
    /// The goalType argument, not the stored one, picks the branch. At most one branch can match,
    /// and an unknown type returns false.
    /// </summary>
    public bool CompareCondition(ConditionTypes goalType, int collectableGoal = 0, int jumpGoal = 0, int timerMinGoal = 0, int timerSecGoal = 0)
    {
        bool complete = false;

        // Requires exact equality: a goal of 10 with 11 collected returns false.
        if (goalType == ConditionTypes.Collectable && this.collectableGoal == collectableGoal)
        {
            complete = true;
        }

        // Passes when the player's count reaches the goal: a goal of 5 passes with 5 or 7 jumps.
        if (goalType == ConditionTypes.Jump && this.jumpGoal <= jumpGoal)
        {
            complete = true;
        }

        if (goalType == ConditionTypes.Timer)
        {
            float level = Utilities.TimeToFloat(this.timerMinGoal, this.timerSecGoal);
            float player = Utilities.TimeToFloat(timerMinGoal, timerSecGoal);
            // Strictly less than, so equal converted values do not complete the goal.
            if (level < player)
            {
                complete = true;
            }
        }

        return complete;
    }
    
    public float GetTimerGoal()
    {
        return Utilities.TimeToFloat(timerMinGoal, timerSecGoal);
    }
    #endregion //Functions

    #region Conditions
    bool IsCollectableCondition()
    {
        return goalType == ConditionTypes.Collectable;
    }
    
    bool IsJumpCondition()
    {
        return goalType == ConditionTypes.Jump;
    }
    
    bool IsTimerCondition()
    {
        return goalType == ConditionTypes.Timer;
    }
    #endregion //Conditions
}
