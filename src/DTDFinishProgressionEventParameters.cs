using Newtonsoft.Json;
using System.Collections.Generic;
using System.Text;

namespace LansaVan.Analytics
{
    /// <summary>
    /// The object contains additional parameters of finish progression event.
    /// </summary>
    public sealed class DTDFinishProgressionEventParameters
    {
        /// <summary> Whether progression were completed successfully or not. </summary>
        [JsonProperty("successfulCompletion")]
        public bool SuccessfulCompletion { get; set; }

        /// <summary> Progression duration. </summary>
        [JsonProperty("duration")]
        public int Duration { get; set; }

        /// <summary> Info about spent for player (can store up to 10 currencies). Just specify correct name of spent currency and amount of it.</summary>
        [JsonProperty("spent")]
        public IDictionary<string, long> Spent { get; set; }

        /// <summary> Info about earned for player (can store up to 10 currencies). Just specify correct name of earned currency and amount of it.</summary>
        [JsonProperty("earned")]
        public IDictionary<string, long> Earned { get; set; }

        /// <summary>
        /// Makes a snapshot, so changes made to the caller's object after the call do not affect
        /// the copy.
        /// </summary>
        internal DTDFinishProgressionEventParameters Clone()
        {
            // Spent and Earned are copied into new dictionaries. A null dictionary becomes an
            // empty one, so later code can read the copy without null checks.
            return new DTDFinishProgressionEventParameters
            {
                SuccessfulCompletion = SuccessfulCompletion,
                Duration = Duration,
                Spent = Spent != null ? new Dictionary<string, long>(Spent) : new Dictionary<string, long>(),
                Earned = Earned != null ? new Dictionary<string, long>(Earned) : new Dictionary<string, long>(),
            };
        }

        /// <summary>
        /// Builds a readable multi-line dump for logging. Each line ends with the platform line
        /// separator.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine($"SuccessfulCompletion: {SuccessfulCompletion}");
            sb.AppendLine($"Duration: {Duration}");

            // Null and empty currency maps are both left out, so the header never appears without
            // entries.
            if (Spent != null && Spent.Count > 0)
            {
                sb.AppendLine("Spent:");
                foreach (var parameter in Spent)
                {
                    sb.AppendLine($"\tKey: {parameter.Key} Value: {parameter.Value}");
                }
            }

            if (Earned != null && Earned.Count > 0)
            {
                sb.AppendLine("Earned:");
                foreach (var parameter in Earned)
                {
                    sb.AppendLine($"\tKey: {parameter.Key} Value: {parameter.Value}");
                }
            }

            return sb.ToString();
        }
    }
}
