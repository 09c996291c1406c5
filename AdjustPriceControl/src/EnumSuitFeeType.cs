namespace AdjustPriceControl
{
    /// <summary>The values of FeeType.SuitFeeType, the way a project charges its fee.</summary>
    public static class EnumSuitFeeType
    {
        /// <summary>"1": one fee rate (FeeType.FeeValue) for every row.</summary>
        public const string CountDigitalOnly = "1";

        /// <summary>"2": the rate by price band (the project's fee sections).</summary>
        public const string SalesUnitPriceRange = "2";
    }
}
