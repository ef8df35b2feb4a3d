using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using NCalc;
using NCalc.Domain;
using ValreVex.AutoPilot.Framework;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.VirtualChannels
{
    /// <summary>
    /// A channel whose value is a formula (NCalc syntax, with the functions and parameters of
    /// <see cref="Interpreter"/>) kept in a .vc file under the virtual channels folder:
    /// &lt;VirtualChannel&gt;&lt;Definition&gt;formula&lt;/Definition&gt;&lt;ValueType&gt;Meter|Status&lt;/ValueType&gt;&lt;/VirtualChannel&gt;.
    /// The engine evaluates it once per <see cref="EvaluationInterval"/>.
    /// </summary>
    public class VirtualChannel : IVirtualChannel
    {
        /// <summary>How often the formula is evaluated.</summary>
        public static readonly TimeSpan EvaluationInterval = TimeSpan.FromSeconds(1);

        private static readonly Interpreter s_interpreter = new Interpreter();

        /// <summary>Functions whose first three arguments name a network, a site and a channel.</summary>
        private static readonly string[] s_unitFunctions = { "InAlarm", "MaintMode", "RelayRaised", "RelayLowered", "Meter", "Status" };

        private readonly object m_lock = new object();

        /// <summary>A new channel, saved to fileName by <see cref="Save"/>.</summary>
        public VirtualChannel(string fileName)
        {
            FileName = fileName;
            RawDefinition = "";
            Definition = "";
            State = VirtualChannelState.Uninitialized;
            LastError = "";
        }

        /// <summary>Reads a channel from its file.</summary>
        public static VirtualChannel Load(string fileName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            VirtualChannel channel = new VirtualChannel(fileName);
            channel.FileTimestamp = File.GetLastWriteTime(fileName);
            XmlNode definition = document.SelectSingleNode("/VirtualChannel/Definition");
            XmlNode valueType = document.SelectSingleNode("/VirtualChannel/ValueType");
            channel.RawDefinition = definition != null ? definition.InnerText : "";
            channel.Definition = channel.RawDefinition;
            channel.ValueType = valueType != null ? (VirtualChannelValueType)Enum.Parse(typeof(VirtualChannelValueType), valueType.InnerText) : VirtualChannelValueType.Meter;
            return channel;
        }

        public DateTime FileTimestamp { get; set; }

        public string FileName { get; private set; }

        /// <summary>The file name without folder and extension; formulas refer to the channel by it.</summary>
        public string Name
        {
            get { return Path.GetFileNameWithoutExtension(FileName); }
        }

        /// <summary>The formula being evaluated (the one last loaded or saved).</summary>
        public string Definition { get; private set; }

        /// <summary>The formula as edited; <see cref="Save"/> makes it the definition.</summary>
        public string RawDefinition { get; set; }

        public object Value { get; private set; }

        public VirtualChannelValueType ValueType { get; set; }

        public DateTime NextEvalDueUtc { get; private set; }

        public VirtualChannelState State { get; private set; }

        public string LastError { get; private set; }

        /// <summary>Writes the channel to its file.</summary>
        public void Save()
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("VirtualChannel");
            document.AppendChild(root);
            root.AppendChild(document.CreateElement("Definition")).InnerText = RawDefinition ?? "";
            root.AppendChild(document.CreateElement("ValueType")).InnerText = ValueType.ToString();
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            document.Save(FileName);
            Definition = RawDefinition ?? "";
        }

        public bool RequiresProcessing()
        {
            return DateTime.UtcNow >= NextEvalDueUtc;
        }

        /// <summary>
        /// Evaluates the formula. A failure leaves the channel in the Error state with its reason
        /// in <see cref="LastError"/>. Returns true when the value or state changed.
        /// </summary>
        public bool Evaluate()
        {
            lock (m_lock)
            {
                NextEvalDueUtc = DateTime.UtcNow + EvaluationInterval;
                object oldValue = Value;
                VirtualChannelState oldState = State;
                try
                {
                    Expression expression = new Expression(Definition);
                    expression.EvaluateFunction += s_interpreter.Eval;
                    expression.EvaluateParameter += s_interpreter.EvalParameter;
                    object result = expression.Evaluate();
                    Value = ValueType == VirtualChannelValueType.Status ? (object)Convert.ToBoolean(result) : Convert.ToDouble(result);
                    State = VirtualChannelState.OK;
                    LastError = "";
                }
                catch (Exception e)
                {
                    State = VirtualChannelState.Error;
                    LastError = e.Message;
                }
                return State != oldState || !Equals(Value, oldValue);
            }
        }

        public void Process()
        {
            if (Evaluate())
            {
                VirtualChannelEngine.Instance.OnValueChanged(this);
            }
        }

        /// <summary>The units that the formula's unit functions name with constant arguments.</summary>
        public IEnumerable<IUnit> GetRequiredUnits()
        {
            var units = new List<IUnit>();
            LogicalExpression parsed;
            try
            {
                parsed = Expression.Compile(Definition, true);
            }
            catch (Exception)
            {
                return units;
            }
            CollectUnits(parsed, units);
            return units;
        }

        private static void CollectUnits(LogicalExpression node, List<IUnit> units)
        {
            if (node is BinaryExpression binary)
            {
                CollectUnits(binary.LeftExpression, units);
                CollectUnits(binary.RightExpression, units);
            }
            else if (node is TernaryExpression ternary)
            {
                CollectUnits(ternary.LeftExpression, units);
                CollectUnits(ternary.MiddleExpression, units);
                CollectUnits(ternary.RightExpression, units);
            }
            else if (node is UnaryExpression unary)
            {
                CollectUnits(unary.Expression, units);
            }
            else if (node is Function function)
            {
                foreach (var argument in function.Expressions)
                {
                    CollectUnits(argument, units);
                }
                if (Array.IndexOf(s_unitFunctions, function.Identifier.Name) >= 0 && function.Expressions.Length >= 2)
                {
                    string network = function.Expressions[0].ToString().Replace("'", "");
                    ValueExpression site = function.Expressions[1] as ValueExpression;
                    if (site != null && SiteManager.Networks.Contains(network))
                    {
                        IUnit unit = SiteManager.Networks[network].GetUnit(Convert.ToInt32(site.Value));
                        if (unit != null && !units.Contains(unit))
                        {
                            units.Add(unit);
                        }
                    }
                }
            }
        }

        /// <summary>The value as a number; a status counts as 1 or 0.</summary>
        public double ToDouble()
        {
            return Convert.ToDouble(Value);
        }

        /// <summary>The value as a status; a meter is on when it is not 0.</summary>
        public bool ToBoolean()
        {
            return Convert.ToBoolean(Value);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
