using Newtonsoft.Json;
using System.Text;

namespace LansaVan.Analytics
{
    /// <summary>
    /// The object contains additional parameters of start progression event.
    /// </summary>
    public class DTDStartProgressionEventParameters
    {
        /// <summary> Difficulty progression. </summary>
        [JsonProperty("difficulty")]
        public int? Difficulty { get; set; }

        /// <summary> Progression start source. </summary>
        [JsonProperty("source")]
        public string Source { get; set; }

        /// <summary>
        /// Both fields are immutable values (a nullable int and a string), so a member-wise copy is
        /// fully independent.
        /// </summary>
        internal DTDStartProgressionEventParameters Clone()
        {
            return new DTDStartProgressionEventParameters
            {
                Difficulty = Difficulty,
                Source = Source
            };
        }

        /// <summary>
        /// A null Difficulty or Source is formatted as empty text after its label.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine($"Difficulty: {Difficulty}");
            sb.AppendLine($"Source: {Source}");

            return sb.ToString();
        }
    }
}
