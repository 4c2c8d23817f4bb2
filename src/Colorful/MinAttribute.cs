namespace Colorful
{
    /// <summary>
    /// A safe minimum value attribute.
    /// </summary>
    public sealed class MinAttribute : UnityEngine.PropertyAttribute
    {
        #region Public members

        /// <summary>
        /// The minimum value acceptable.
        /// </summary>
        public readonly float Min;

        /// <summary>
        /// Creates a new minimum value attribute.
        /// </summary>
        /// <param name="min">The minimum value accepted.</param>
        public MinAttribute(float min)
        {
            // Used only as stored data here; any clamping to this value happens elsewhere.
            Min = min;
        }

        #endregion
    }
}
