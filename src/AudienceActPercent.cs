/*
 * Serializable holder of seven float percentages, ordered from low to high bands, which Unity can
 * show and save inside components.
 */
using UnityEngine;
[System.Serializable ]
public class AudienceActPercent{
	   #region
	   public float lowLPercent;
       public float lowMPercent;
       public float lowHPercent;
       public float middlePercent;
       public float highLPercent;
       public float highMPercent;
       public float highHPercent;
	   #endregion
}
