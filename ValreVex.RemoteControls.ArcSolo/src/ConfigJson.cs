/*
 * Maps the JSON configuration through data-contract serialization: lists of meter, status,
 * command, email-template and macro settings, plus macro lines.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValreVex.RemoteControls.ArcSolo.IO;

namespace ValreVex.RemoteControls.ArcSolo
{
    [DataContract]
    public class ConfigJson
    {
        [DataMember(Name = "MetersCfg")]
        public List<MetersCfg> MetersCfg { get; set; }

        [DataMember(Name = "StatusCfg")]
        public List<StatusCfg> StatusCfg { get; set; }

        [DataMember(Name = "CommandsCfg")]
        public List<CommandsCfg> CommandsCfg { get; set; }

        /// <summary>
        /// The JSON key is "Templates", not the property name.
        /// </summary>
        [DataMember(Name = "Templates")]
        public List<EmailTemplate> EmailTemplate { get; set; }

        [DataMember(Name = "MacrosCfg")]
        public List<MacrosCfg> MacrosCfg { get; set; }

        /// <summary>
        /// Jagged array, so each inner array may have its own length.
        /// </summary>
        [DataMember(Name = "MacroLines")]
        public string[][] MacroLines { get; set; }
    }
}
