/*
 * Plain record of one game's progress: start time, time spent, points, and pieces moved and
 * placed.
 */
using System;

namespace Puzzler.Models.Statistics
{
    public class PuzzleStatistics
    {
        public DateTime StartTime { get; set; }

        public TimeSpan TotalTimeSpent { get; set; }

        public long TotalPoints { get; set; }

        public long TotalPiecesMoved { get; set; }
         
        public long TotalPiecesPlaced { get; set; }
    }
}
