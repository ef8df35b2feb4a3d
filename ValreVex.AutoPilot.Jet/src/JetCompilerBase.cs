using System;
using System.Collections.Generic;
using System.Reflection;

namespace ValreVex.AutoPilot.Jet {

    /// <summary>
    /// Converts mid-level JET compiler constructs to bytecode that the local autopilot system controller can understand.
    /// </summary>
    public abstract class JetCompilerBase {

        private Dictionary<Type, LineCompiler> m_lineCompilers;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="JetCompilerBase"/> class.
        /// </summary>
        protected JetCompilerBase() {
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Takes a list of objects and outputs a virtual workspace+embedded control precursor.
        /// </summary>
        public byte[] Compile(IActiveFlowchart flowchart) {

            // The pattern syntax "is null" needs C# 7 or later.
            if (flowchart is null) {
                throw new ArgumentNullException("flowchart");
            }

            // Convert the flowchart items into an ordered list.
            var items = CreateOrderedLines(flowchart.Items);

            return Compile(items);

        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Converts a <see cref="FlowchartObjectCollection"/> into a virtual flowchart with sequential items.
        /// </summary>
        private static FlowchartObjectCollection CreateOrderedLines (FlowchartObjectCollection lines) {

            // Copy our lines so we don't clobber the collection that was passed in.
            lines = (FlowchartObjectCollection)lines.Clone();
            
            // Do a little post-processing on the objects and link any subsequent items together.
            var newLines = new FlowchartObjectCollection();

            // A lot of things are expected.
            var start = lines.FindFirstOfType<FlowchartStart>();
            if (start == null) {
                throw new JetCompilerException("Start not found.");
            }
            // The start object always comes first in the ordered output.
            newLines.Add(start);
            lines.Remove(start);

            // Comments can get removed, though.
            FlowchartComment comment;
            // FindFirstOfType compares exact types, so only plain comment objects are removed
            // here.
            while ((comment = lines.FindFirstOfType<FlowchartComment>()) != null) {
                lines.Remove(comment);
            }

            // Process the first string of connected items.
            newLines.AddRange(GetSequentialLines(start, lines));

            // Process subsequent lines.
            for (int i = 0; i < newLines.Count; i++) {
                var alt = newLines[i] as ISupportsAlternateGoto;
                // A branch target that was already placed is not added again; the compiled jump
                // reaches it instead.
                if (alt != null && lines.Contains(alt.AlternateGoto)) {
                    var line = lines[alt.AlternateGoto];
                    newLines.Add(line);
                    lines.Remove(line);
                    newLines.AddRange(GetSequentialLines(line, lines));
                }
            }

            // Ensure we've processed ALL of the lines.  If not, there was an orphaned item in our flowchart.
            if (lines.Count > 0) {
                throw new JetCompilerException("Unused flowchart objects found.");
            }

            // Finito.
            return newLines;

        }

        /// <summary>
        /// Helper method for <see cref="CreateOrderedLines"/> that enumerates flowchart items sequentially.
        /// </summary>
        private static FlowchartObjectCollection GetSequentialLines(IFlowchartObject currentLine, FlowchartObjectCollection unorderedLines) {

            var newLines = new FlowchartObjectCollection();

            // Items are moved out of unorderedLines as they are placed, so a loop back to an
            // earlier item stops the walk instead of repeating forever.
            while (unorderedLines.Count > 0) {
                var normal = currentLine as ISupportsPrimaryGoto;
                // An item without a primary goto, or whose target is already placed or missing,
                // ends this run of lines.
                if (normal == null || !unorderedLines.Contains(normal.PrimaryGoto)) {
                    // Aren't going anywhere.
                    break;
                }
                currentLine = unorderedLines[normal.PrimaryGoto];
                newLines.Add(currentLine);
                unorderedLines.Remove(currentLine);
            }

            return newLines;

        }
        #endregion Private Methods

        #region Line Compilers

             
        /// <summary>
        /// Gets lazily loaded line compilers.
        /// </summary>
        protected Dictionary<Type,LineCompiler> LineCompilers {
            get {
                // The handlers are discovered by reflection on the first use and then cached; this
                // is not thread-safe.
                if (m_lineCompilers == null) {
                    InitializeLineCompilers();
                }
                return m_lineCompilers;
            }
        }

        /// <summary>
        /// Initializes line compilers.
        /// </summary>
        private void InitializeLineCompilers() {
            m_lineCompilers = new Dictionary<Type, LineCompiler>();
            // GetMethods returns public methods only, so a handler must be public to be found.
            foreach(var method in this.GetType().GetMethods()) {
                foreach(LineCompilerAttribute attribute in method.GetCustomAttributes(typeof(LineCompilerAttribute), true)) {
                    // If several methods claim the same settings type, the first one found wins
                    // and the rest are ignored.
                    if (!m_lineCompilers.ContainsKey(attribute.ObjectType)) {
                        // Each method must match the LineCompiler delegate signature, or
                        // CreateDelegate throws.
                        m_lineCompilers.Add(attribute.ObjectType, (LineCompiler)Delegate.CreateDelegate(typeof(LineCompiler), this, method));
                    }
                }
            }
        }

        /// <summary>
        /// Compiles a single flowchart line into byte code.
        /// </summary>
        protected byte[] CompileLine (IFlowchartObject line, IFlowchartObject nextLine) {

            if (line == null) {
                throw new ArgumentNullException("line");
            }
            var lineBuffer = new List<byte>();
            // Start, end and goto objects, including junctions, are handled before the settings
            // lookup and do not need line compilers.
            if (line is FlowchartStart) {
                lineBuffer.AddRange(CompileStart((FlowchartStart)line));
            }else if (line is FlowchartEnd) {
                lineBuffer.AddRange(CompileEnd((FlowchartEnd)line));
            }else if (line is FlowchartGoto) {
                lineBuffer.AddRange(CompileGoto((FlowchartGoto)line));
            }else if (line.Settings != null){
                // Look up the method for this flowchart object.
                var t = line.Settings.GetType();
                // The lookup uses the exact settings type, so a derived settings class needs its
                // own attribute.
                if (LineCompilers.ContainsKey(t)) {
                    lineBuffer.AddRange((byte[])LineCompilers[t].Invoke(line));
                } else {
                    throw new JetCompilerException("Unsupported object type.");
                }
            } else {
                throw new JetCompilerException("Unsupported object type.");
            }

            return lineBuffer.ToArray();

        }

        #endregion Line Compilers

        #region Compiler Methods

        protected abstract byte[] CompileStart (FlowchartStart startObject);
        protected abstract byte[] CompileEnd (FlowchartEnd endObject);
        protected abstract byte[] CompileGoto (ISupportsPrimaryGoto gotoSource);
        /// <summary>
        /// Receives the lines in the order built by CreateOrderedLines, starting with the start
        /// object.
        /// </summary>
        protected abstract byte[] Compile (FlowchartObjectCollection orderedLines);

        #endregion Compiler Methods

    }

}
