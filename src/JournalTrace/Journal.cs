/*
 * Plain classes that System.Text.Json fills from the journal file. JsonPropertyName attributes map
 * the file's keys, including short and $-prefixed ones, onto readable property names. JournalBody
 * holds the records, and each JournalRecord carries trigger fields, applied operations, a
 * timestamp, a change stream token and replica sets keyed by name. The ToString overrides supply
 * the text the form prints for nested values such as timestamps and resource ids. Keys absent from
 * the file leave a property at its initializer, either an empty collection or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows;

namespace JournalTrace
{
    public class JournalBody
    {
        /// <summary>
        /// If the file omits this key the list stays empty; an explicit null sets it to null.
        /// </summary>
        [JsonPropertyName("Records")]
        public List<JournalRecord> Records { get; set; } = new List<JournalRecord>();
    }
    public class JournalRecord
    {
        [JsonPropertyName("TriggerOperation")]
        public string? TriggerOperation { get; set; }
        /// <summary>
        /// The file key ends in Id while the property ends in ID. Matching goes by the attribute,
        /// so a file spelling it TriggerEntryID would leave this null under default case-sensitive
        /// options.
        /// </summary>
        [JsonPropertyName("TriggerEntryId")]
        public string? TriggerEntryID { get; set; }
        [JsonPropertyName("TriggerVersion")]
        public string? TriggerVersion { get; set; }
        [JsonPropertyName("Threshold")]
        public string? Threshold { get; set; }
        /// <summary>
        /// Read from the key ApplyOps; the form lists these in the Operations column and counts
        /// them for Ops Count.
        /// </summary>
        [JsonPropertyName("ApplyOps")]
        public List<AppliedOperation> Operations { get; set; } = new List<AppliedOperation>();
        [JsonPropertyName("Timestamp")]
        public TimestampInfo? Timestamp { get; set; }
        /// <summary>
        /// The form uses only the dictionary's values, never its keys.
        /// </summary>
        [JsonPropertyName("AffectedReplicaSets")]
        public Dictionary<string, AffectedReplicaSet> AffectedReplicaSets { get; set; } = new Dictionary<string, AffectedReplicaSet>();
        [JsonPropertyName("ChangeStreamToken")]
        public ChangeStreamToken? ChangeStreamToken { get; set; }
        [JsonPropertyName("_TriggerTable")]
        public string? TriggerTable { get; set; }
        public override string? ToString()
        {
            // Nested items are joined with newline-tab, so each operation or replica set starts
            // its own indented line.
            return $"TriggerOperation: {TriggerOperation}, TriggerEntryId: {TriggerEntryID}, TriggerVersion: {TriggerVersion}, TriggerTable: {TriggerTable}, Threshold: {Threshold}, Timestamp: {Timestamp}, Operations: {string.Join("\n\t", Operations)}, AffectedReplicaSets: {string.Join("\n\t", AffectedReplicaSets.Values)}";
        }
    }

    public class ChangeStreamToken
    {
        [JsonPropertyName("$binary")]
        public ChangeStreamTokenBinary? Binary { get; set; }
        [JsonPropertyName("$timestamp")]
        public TimestampInfo? Timestamp { get; set; }
        [JsonPropertyName("$date")]
        public string? Date { get; set; }
        /// <summary>
        /// The token's _data string is what the grid and details view show as Sequence.
        /// </summary>
        [JsonPropertyName("_data")]
        public string? SequenceNumber { get; set; }

        public class ChangeStreamTokenBinary
        {
            [JsonPropertyName("base64")]
            public string? Base64 { get; set; }
            [JsonPropertyName("subType")]
            public string? SubType { get; set; }
        }
    }

    public class AppliedOperation
    {
        [JsonPropertyName("op")]
        public string? EventType { get; set; }
        [JsonPropertyName("ts")]
        public TimestampInfo? EventTime { get; set; }
        [JsonPropertyName("t")]
        public int? Term { get; set; }
        /// <summary>
        /// These int? properties accept only values in int range. A larger number in the file
        /// throws, and the whole load fails with the error message.
        /// </summary>
        [JsonPropertyName("h")]
        public int? Hash { get; set; }
        [JsonPropertyName("ui")]
        public UuidInfo? Uuid { get; set; }
        [JsonPropertyName("ns")]
        public string? Namespace { get; set; }
        [JsonPropertyName("wall")]
        public RootInfo? Wall { get; set; }
        [JsonPropertyName("v")]
        public int? Version { get; set; }
        [JsonPropertyName("lsid")]
        public LsidInfo? LSID { get; set; }
        [JsonPropertyName("txnNumber")]
        public Int64? TransactionNumber { get; set; }
        [JsonPropertyName("stmtId")]
        public int? StatementId { get; set; }
        [JsonPropertyName("prevOpTime")]
        public PreviousOperationTime? PreviousOperationTime { get; set; }
        [JsonPropertyName("postImageOpTime")]
        public PostImageOperationTime? PostImageOperationTime { get; set; }
        [JsonPropertyName("o")]
        public ResourceId? ResourceId { get; set; }
        [JsonIgnore]
        public object? Operation { get; set; }
        /// <summary>
        /// Typed as object, so the deserializer stores the raw JSON value as a JsonElement rather
        /// than a fixed shape.
        /// </summary>
        [JsonPropertyName("o2")]
        public object? MorePredicate { get; set; }

        public override string? ToString()
        {
            return $"EventType: {EventType}, Namespace: {Namespace}, EventTime: {EventTime}, EventType: {EventType}, ResourceId: {ResourceId}";
        }
    }

    /// <summary>
    /// The value of an extended-JSON $timestamp. Timestamp holds its seconds, "t".
    /// </summary>
    public class TimestampInfo
    {
        [JsonPropertyName("t")]
        public long? Timestamp { get; set; }

        public override string? ToString()
        {
            // A null value prints as an empty string, so the details view shows an empty label,
            // while the grid shows 0 from its own fallback.
            return $"{Timestamp}";
        }
    }

    /// <summary>
    /// IsDone decides whether the record shows as Processed or Not Yet.
    /// </summary>
    public class AffectedReplicaSet
    {
        [JsonPropertyName("ReplicaSet")]
        public string? ReplicaSet { get; set; }
        [JsonPropertyName("Snapshot")]
        public string? Snapshot { get; set; }
        [JsonPropertyName("Version")]
        public string? Version { get; set; }
        [JsonPropertyName("Uuid")]
        public string? Uuid { get; set; }
        [JsonPropertyName("Log")]
        public List<string>? Log { get; set; }
        /// <summary>
        /// Non-nullable, so a missing IsDone reads as false, and a JSON null for it makes
        /// deserialization throw.
        /// </summary>
        [JsonPropertyName("IsDone")]
        public bool IsDone { get; set; }

        public override string? ToString()
        {
            // A null Log prints nothing after "Log:" instead of failing.
            return $"ReplicaSet: {ReplicaSet}, Snapshot: {Snapshot}, Version: {Version}, Uuid: {Uuid}, Log: {string.Join("; ", Log ?? new List<string>())}, IsDone: {IsDone}";
        }
    }

    /// <summary>
    /// The operation's document. Only its _id is kept, left as object like MorePredicate.
    /// </summary>
    public class ResourceId
    {
        /// <summary>
        /// As an object, Id holds a JsonElement, so ToString yields the bare value for a JSON
        /// string and the raw JSON text for anything else.
        /// </summary>
        [JsonPropertyName("_id")]
        public object? Id { get; set; }

        public override string? ToString()
        {
            return $"{Id}";
        }
    }

    /// <summary>
    /// Nothing reads the members of these, so they are left out and ignored on load.
    /// </summary>
    public class UuidInfo { }
    public class RootInfo { }
    public class LsidInfo { }
    public class PreviousOperationTime { }
    public class PostImageOperationTime { }
}
