/*
 * Turns jog ticks into playhead moves and, while selection mode is on, into directional selection
 * commands. Ticks accumulate in jogTicks, whose sign sets the current zone. After each
 * selection-mode call, SaveJogState records the ticks, the zone and the active flag; ResetJogState
 * clears them outside selection mode or when the mode is left. Playhead moves go through
 * ApplyAdjustment and selection commands through RunCommand, and both reach the base class.
 */
namespace Zalbevan.AuditionPlugin
{
    using System;

    public partial class AuditionPlugin
    {
        /// <summary>
        /// Matches no case in RunCommand, so each selection direction reaches the base class as
        /// this command's parameter.
        /// </summary>
        private const String DIRECTION = "com.adobe.Zalbevan.SelectDirection";

        private const String SELECTDOWN = "SelectDown";

        private const String SELECTNEXTTOUP = "SelectNextToUp";

        /// <summary>
        /// Flipped by the keypad command and passed to CallSelectionJog as jogStarted.
        /// </summary>
        private Boolean selectionMode;

        /// <summary>
        /// Sum of jog ticks since the last reset.
        /// </summary>
        private Int32 jogTicks;

        private Int32 previousJogTicks;

        private Boolean jogActive;

        /// <summary>
        /// Compared with CurrentZone in CallSelectionJog; ResetJogState sets it to End.
        /// </summary>
        private JogZone previousZone;

        /// <summary>
        /// From a reset, ticks -2 gives sum -2 and zone Start, so the method moves -2, sends
        /// SELECTDOWN, moves +2, sends SELECTNEXTTOUP, moves -2 and saves. A following -1 gives sum
        /// -3, moves -1, sends SELECTDOWN and saves. From a reset, ticks +3 gives zone Middle, so
        /// it sends SELECTDOWN, moves +3 and then sends SELECTNEXTTOUP.
        /// </summary>
        public void CallSelectionJog(Int32 ticks, Boolean jogStarted, Boolean isAdjustment = false)
        {
            if (jogStarted)
            {
                this.AddTicks(ticks);

                if (!this.JogActive)
                {
                    if (this.CurrentZone == JogZone.Start)
                    {
                        this.MovePlayhead(ticks);
                        this.SelectInDirection(this.CurrentZone, false);
                        this.MovePlayhead(-ticks);
                        this.SelectInDirection(this.CurrentZone, true);
                        this.MovePlayhead(ticks);
                        this.SaveJogState(jogStarted);
                        return;
                    }

                    this.SelectInDirection(this.CurrentZone, true);
                }
                else if (this.CurrentZone != this.PreviousZone && this.HasJogCrossedCenter())
                {
                    Tracer.Trace("CallSelectionJog");
                }

                this.MovePlayhead(ticks);
                this.SelectInDirection(this.CurrentZone, false);
                this.SaveJogState(jogStarted);
            }
            else
            {
                this.ResetJogState();

                this.MovePlayhead(ticks);
            }
        }

        private Int32 JogTicks
        {
            get => this.jogTicks;
            set => this.jogTicks = value;
        }

        /// <summary>
        /// Negative sums map to Start, positive sums to Middle, and zero to End.
        /// </summary>
        private JogZone CurrentZone => this.JogTicks <= -1 ? JogZone.Start : (this.JogTicks >= 1 ? JogZone.Middle : JogZone.End);

        private Int32 PreviousJogTicks
        {
            get => this.previousJogTicks;
            set => this.previousJogTicks = value;
        }

        private Boolean JogActive
        {
            get => this.jogActive;
            set => this.jogActive = value;
        }

        private JogZone PreviousZone
        {
            get => this.previousZone;
            set => this.previousZone = value;
        }

        private void AddTicks(Int32 ticks) => this.JogTicks += ticks;

        private void SaveJogState(Boolean started)
        {
            this.PreviousJogTicks = this.JogTicks;
            this.PreviousZone = this.CurrentZone;
            this.JogActive = started;
        }

        private void ResetJogState()
        {
            this.JogTicks = 0;
            this.PreviousJogTicks = 0;
            this.PreviousZone = JogZone.End;
            this.JogActive = false;
        }

        /// <summary>
        /// True only for a strict sign change since the last save: -1 to 2 and 3 to -1 count, but 0
        /// to -2 and -1 to 0 do not.
        /// </summary>
        private Boolean HasJogCrossedCenter()
        {
            if (this.PreviousJogTicks < 0)
            {
                return this.JogTicks > 0;
            }
            else if (this.JogTicks >= 0)
            {
                return false;
            }
            else
            {
                return this.PreviousJogTicks > 0;
            }
        }

        private void SelectInDirection(JogZone direction, Boolean inverse = false) => this.RunCommand(AuditionPlugin.DIRECTION, this.GetDirectionCommand(direction, inverse));

        /// <summary>
        /// End, which is reached when the sum is zero, matches neither branch and yields an empty
        /// direction string.
        /// </summary>
        private String GetDirectionCommand(JogZone zone, Boolean inverse = false)
        {
            var direction = "";
            if (zone == JogZone.Middle)
            {
                direction = !inverse ? AuditionPlugin.SELECTNEXTTOUP : AuditionPlugin.SELECTDOWN;
            }
            else if (zone == JogZone.Start)
            {
                direction = !inverse ? AuditionPlugin.SELECTDOWN : AuditionPlugin.SELECTNEXTTOUP;
            }

            return direction;
        }
    }
}
