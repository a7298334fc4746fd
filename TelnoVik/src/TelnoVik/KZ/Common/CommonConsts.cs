/*
 * Shared constants: a default date matching DateTime.MinValue, a floating-point comparison
 * tolerance, and the ruble sign.
 */
using System;

namespace TelnoVik.KZ.Common
{
    public static class CommonConsts
    {
        public static readonly DateTime EmptyDate = new DateTime(1, 1, 1);
        public const double Epsilon = 1E-8;
        public const string RubleSign = "₽";
    }
}
