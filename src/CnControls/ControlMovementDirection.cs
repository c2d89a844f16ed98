/*
 * Flag values for the axes a control may move on. Both has the value 3, with both bits set.
 */
using System;

namespace CnControls
{
    [Flags]
    public enum ControlMovementDirection
    {
        Horizontal = 1,
        Vertical = 1 << 1,
        Both = Horizontal | Vertical
    }
}
