/*
 * The calendar part a date level refers to, from Non through day, week, month and quarter
 * positions.
 */
using System;

namespace VALRELIO.Runtime.Metadata.Model.BI
{
    public enum ReferencedDateLevelType
    {
        Non,
        DayOfWeek,
        DateOfMonth,
        DateOfYear,
        WeekOfYear,
        MonthOfQuarter,
        MonthOfYear,
        QuarterOfYear
    }

   
}
