namespace IXVEVO.Valvara.Core.Common
{
    /// <summary>
    /// Named whole numbers that the program compares and computes with.
    /// </summary>
    public static class Number
    {
        /// <summary>0.</summary>
        public const int ZeroValue = 0;

        /// <summary>1.</summary>
        public const int OneValue = 1;

        /// <summary>5.</summary>
        public const int FiveValue = 5;

        /// <summary>10.</summary>
        public const int TenValue = 10;

        /// <summary>100.</summary>
        public const int HundredValue = 100;

        /// <summary>-1, the mark of a failed reading.</summary>
        public const int MinusOne = -1;
    }
}
