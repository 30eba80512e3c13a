/*
 * Moves the playhead by a tick count by passing it to ApplyAdjustment, which leaves that name to
 * the base class.
 */
namespace Zalbevan.AuditionPlugin
{
    using System;

    public partial class AuditionPlugin
    {
        private const String MOVEPLAYHEAD = "com.adobe.Zalbevan.MovePlayhead";

        private void MovePlayhead(Int32 ticks) => this.ApplyAdjustment(AuditionPlugin.MOVEPLAYHEAD, null, ticks);
    }
}
