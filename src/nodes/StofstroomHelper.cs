/*
 * Declares OuterCalculateHandler, a standard event handler signature that takes a sender and
 * EventArgs.
 */
using System;

namespace TorvoVo.nodes
{
    public delegate void OuterCalculateHandler(object sender, EventArgs e);

}
