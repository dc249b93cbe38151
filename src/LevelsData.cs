/*
 * An asset holding the ordered list of Level entries. Each entry describes one level: its naming
 * and world placement, whether screen wrapping is on, and its jump and collectable goals. The Odin
 * attributes only arrange these fields into inspector groups and have no effect at runtime.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu(fileName = "LevelData", menuName = "Data/Level Data", order = 1)]
public class LevelsData : Sirenix.OdinInspector.SerializedScriptableObject 
{
    /// <summary>
    /// The inspector pages the list ten levels at a time.
    /// </summary>
    [ListDrawerSettings(NumberOfItemsPerPage = 10)]
    public List<Level> levels;
}

[System.Serializable]
public class Level
{
    #region Properties
        [LabelWidth(50)]
        [HorizontalGroup("Properties")]
        [BoxGroup("Properties/Settings")]
        [LabelText("Name")]
        public string levelName;

        /// <summary>
        /// DisplayAsString shows the number as plain text instead of an editable field; the same
        /// applies to worldIndex.
        /// </summary>
        [LabelWidth(50)]
        [HorizontalGroup("Properties")]
        [BoxGroup("Properties/Settings")]
        [LabelText("Number"), DisplayAsString]
        public int levelNum;

        [LabelWidth(50)]
        [HorizontalGroup("Properties")]
        [BoxGroup("Properties/Settings")]
        [LabelText("World"), DisplayAsString]
        public int worldIndex;

        [LabelWidth(70)]
        [HorizontalGroup("Properties")]
        [BoxGroup("Properties/Settings")]
        [LabelText("Description")]
        public string levelDescription;

        [LabelWidth(100)]
        [HorizontalGroup("Properties")]
        [BoxGroup("Properties/Settings")]
        [LabelText("Screen Wrap")]
        public bool useScreenWrapping;

        [LabelWidth(150)]
        [HorizontalGroup("Properties")]
        [BoxGroup("Properties/Goals")]
        public int jumpsGoal;

        [LabelWidth(150)]
        [HorizontalGroup("Properties")]
        [BoxGroup("Properties/Goals")]
        public int collectablesGoal;
    #endregion //Properties
}
