/*
 * Shows five lines of puzzle statistics, from start time to total points, each as its own SFML
 * Text sharing one font, fill colour and outline colour. It keeps the PuzzleStatistics object it
 * was given and rewrites every line from it on each Update, so changes made to that object
 * elsewhere appear at the next update. Setting Position stacks the lines down the screen, and
 * Dispose releases all five texts.
 */
using Puzzler.Models.Statistics;
using SFML.Graphics;
using SFML.System;
using SimplyCode.SFML.Games.Gui;

namespace Puzzler.Scenes.SinglePlayer.Gui
{
    public class StatisticsDisplayGui : IGuiControl
    {
        private readonly Text mStartText;
        private readonly Text mTimeText;
        private readonly Text mPieceMovedText;
        private readonly Text mPiecePlacedText;
        private readonly Text mTotalPointsText;
        /// <summary>
        /// Held by reference and only read here; the texts mirror its current values.
        /// </summary>
        private readonly PuzzleStatistics mStats;

        public StatisticsDisplayGui(PuzzleStatistics stats, Font fontToUse, Color color, Color outline)
        {
            mStats = stats;
            // The constructor fills in each line once, so the lines show values before the first
            // Update.
            mStartText = new Text($"Start Time: {stats.StartTime}", fontToUse){FillColor = color, OutlineColor = outline};
            mTimeText = new Text($"Total Time: {stats.TotalTimeSpent}", fontToUse) { FillColor = color, OutlineColor = outline };
            mPieceMovedText = new Text($"Pieces Moved: {stats.TotalPiecesMoved}", fontToUse) { FillColor = color, OutlineColor = outline };
            mPiecePlacedText = new Text($"Pieces Placed: {stats.TotalPiecesPlaced}", fontToUse) { FillColor = color, OutlineColor = outline };
            mTotalPointsText = new Text($"Total Points: {stats.TotalPoints}", fontToUse) { FillColor = color, OutlineColor = outline };
        }

        public Vector2f Position
        {
            // Reading Position gives the top line's position, which is the value last set.
            get => mStartText.Position;
            set
            {
                mStartText.Position = value;
                // Lines are 100 apart: Position (20, 50) puts Start Time at y = 50 and Total
                // Points at y = 450.
                mTimeText.Position = new Vector2f(value.X, value.Y + 100);
                mPieceMovedText.Position = new Vector2f(value.X, value.Y + 200);
                mPiecePlacedText.Position = new Vector2f(value.X, value.Y + 300);
                mTotalPointsText.Position = new Vector2f(value.X, value.Y + 400);
            }
        }
        
        public FloatRect Bounds { get; }
        public bool Enabled { get; set; }

        public void Draw(RenderTarget target, RenderStates states)
        {
            target.Draw(mStartText, states);
            target.Draw(mTimeText, states);
            target.Draw(mPieceMovedText, states);
            target.Draw(mPiecePlacedText, states);
            target.Draw(mTotalPointsText, states);
        }

        public void Update(Time timeElapsed)
        {
            // All five strings are rebuilt on every call, even if nothing has changed.
            mStartText.DisplayedString =  $"Start Time: {mStats.StartTime}";
            mTimeText.DisplayedString = $"Total Time: {mStats.TotalTimeSpent}";
            mPieceMovedText.DisplayedString =$"Pieces Moved: {mStats.TotalPiecesMoved}";
            mPiecePlacedText.DisplayedString = $"Pieces Placed: {mStats.TotalPiecesPlaced}";
            mTotalPointsText.DisplayedString = $"Total Points: {mStats.TotalPoints}";
        }

        public void Dispose()
        {
            mStartText.Dispose();
            mTimeText.Dispose();
            mPieceMovedText.Dispose();
            mPiecePlacedText.Dispose();
            mTotalPointsText.Dispose();
        }
    }
}
