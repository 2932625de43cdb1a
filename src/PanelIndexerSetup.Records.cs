/*
 * Two private structs nested in the PanelIndexerSetup partial class with identical fields: an
 * integer type, next index and action, with the distance, velocity, acceleration, repeat and dwell
 * parameters held as strings.
 */
namespace SelsaVan
{
    public partial class PanelIndexerSetup
    {
        struct _OBJECT_INDEX_
        {
            public int Type;
            public string Distance;
            public string Velocity;
            public string Acceleration;
            public string Deceleration;
            public string RegVelocity;
            public string RegDistance;
            public string RepeatCnt;
            public string DwellTime;
            public int NextIndex;
            public int Action;
        };

        /// <summary>
        /// Mirrors the struct above field for field, with the same names, order and types.
        /// </summary>
        struct _OBJECT_INDEXOffLine_
        {
            public int Type;
            public string Distance;
            public string Velocity;
            public string Acceleration;
            public string Deceleration;
            public string RegVelocity;
            public string RegDistance;
            public string RepeatCnt;
            public string DwellTime;
            public int NextIndex;
            public int Action;

        };
    }
}
