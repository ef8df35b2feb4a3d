/*
 * Implements a content element that fills the remaining height of its composition, leaving a set
 * clearance free below it. Measure is a state machine over the inherited _state. In Normal mode it
 * returns BreakBefore when less than the clearance remains; otherwise it adds one Area marked
 * Fake, reaching from the current active height down to the clearance. Section.Measure retries a
 * BreakBefore on a new page, or in Flush mode when the page holds nothing yet.
 */
using System;

using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report
{
    internal class Stretcher : Element, IStretcher
    {
        /// <summary>
        /// Height to leave unfilled below the stretch; zero fills to the bottom.
        /// </summary>
        private float _clearance;

        public Stretcher(Report report)
            : base(report)
        {
        }

        public float Clearance
        {
            get { return _clearance; }
            set
            {
                if (value < 0.0f)
                {
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");
                }

                _clearance = value;
            }
        }

        public override MeasureResult Measure(Projection.Composition composition, Graphics.IGraphics graphics, MeasureMode mode)
        {
            // Declared outside the loop so the Area built in Create is still available in Layout
            // on the next pass.
            Area vFill = null;

            while (true)
            {
                switch (_state)
                {
                    // Start and FreshBreak choose the same next state. FreshBreak is where a call
                    // resumes after this element returned BreakBefore, and it differs only by
                    // setting _freshBreak.
                    case MeasureState.Start:
                        _freshBreak = false;

                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                break;

                            case MeasureMode.Flush:
                                // Flush adds a fill only when some height remains; otherwise it
                                // finishes at once with nothing added.
                                if (composition.ResidualHeight > 0.0f)
                                {
                                    _state = MeasureState.Create;
                                }
                                else
                                {
                                    _state = MeasureState.End;
                                }
                                break;

                            // MasterFlush skips the clearance check.
                            case MeasureMode.MasterFlush:
                                _state = MeasureState.Create;
                                break;
                        }
                        break;

                    case MeasureState.FreshBreak:
                        _freshBreak = true;

                        switch (mode)
                        {
                            case MeasureMode.Normal:
                                _state = MeasureState.CheckOffset;
                                break;

                            case MeasureMode.Flush:
                                if (composition.ResidualHeight > 0.0f)
                                {
                                    _state = MeasureState.Create;
                                }
                                else
                                {
                                    _state = MeasureState.End;
                                }
                                break;

                            case MeasureMode.MasterFlush:
                                _state = MeasureState.Create;
                                break;
                        }
                        break;

                    case MeasureState.CheckOffset:
                        // Example: 15 remaining with a clearance of 20 returns BreakBefore, and
                        // the next call resumes from FreshBreak.
                        if (composition.ResidualHeight < _clearance)
                        {
                            _state = MeasureState.FreshBreak;
                            return MeasureResult.BreakBefore;
                        }
                        _state = MeasureState.Create;
                        break;

                    case MeasureState.Create:
                        vFill = new Area();
                        vFill.Parent = composition;
                        vFill.Fake = true;
                        vFill.Left = composition.Scene.Left;
                        vFill.Top = composition.Scene.Top + composition.ActiveHeight;
                        vFill.Width = composition.Scene.Width;
                        // For example, with 300 residual and a clearance of 20, the fill is 280.
                        // MasterFlush skips the clearance check, so the fill is kept at zero or more.
                        vFill.Height = Math.Max(0.0f, composition.ResidualHeight - _clearance);
                        vFill.ResetScene();
                        _state = MeasureState.Layout;
                        break;

                    case MeasureState.Layout:
                        composition.Content.Add(vFill);
                        // Advancing ActiveHeight makes the fill take up the space, so the next
                        // element starts below it.
                        composition.ActiveHeight += vFill.Height;
                        _state = MeasureState.End;
                        break;

                    // The state stays End, so later calls return Ok straight away without adding
                    // another fill until the state is reset.
                    case MeasureState.End:
                        return MeasureResult.Ok;
                }
            }
        }

        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            visitor.Exit(this);
        }

        public override ElementType Type
        {
            get { return ElementType.Stretcher; }
        }
    }
}
