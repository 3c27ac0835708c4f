using System;

namespace DXFImport
{
    /// <summary>
    /// Delegate method
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="maxpos"></param>
    public delegate void Start(object sender, int maxpos);
    /// <summary>
    /// Start passes the maximum position, StepIt the current position between 0 and that maximum,
    /// and Finished ends the run.
    /// </summary>
    public delegate void StepIt(object sender, int position);
    public delegate void Finished();
}
