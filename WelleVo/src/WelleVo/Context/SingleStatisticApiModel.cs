namespace WelleVo.Context
{
    /// <summary>
    /// A Api model for a single statistic attribute
    /// </summary>
    public class SingleStatisticApiModel
    {
        public string ActivityTyp { get; set; }
        public int Count { get; set; }

        public override string ToString()
        {
            // Produces a line such as "ActivityTyp: X, Count: 3". A null ActivityTyp prints as
            // empty.
            return $"{nameof(ActivityTyp)}: {ActivityTyp}, " +
                $"{nameof(Count)}: {Count}";
        }
    }
}
