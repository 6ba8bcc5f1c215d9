/*
 * Describes a license lookup result with two top-level parts: an objects wrapper whose items are
 * typed records, and a single entitlement whose relations list further related objects. Shapes
 * repeat at each level but are declared as separate numbered classes (Referencefields,
 * Referencefields1, Referencefields2 and their entries, keys and values). Because they are
 * distinct types, a value from one level cannot be assigned to another without copying it field by
 * field. No serialization attributes appear, so binding depends on the property names exactly as
 * written.
 */
using System;

namespace LanviTia.TenDukeClients.Services.Models
{
    public class LicenseResponse
    {

        public string __objType { get; set; }
        public Objects objects { get; set; }
        public string resultCode { get; set; }
        /// <summary>
        /// A single object beside objects rather than inside it; it stays null when the payload has
        /// no entitlement key.
        /// </summary>
        public Entitlement entitlement { get; set; }

        public class Objects
        {
            public string __objType { get; set; }
            public Item[] Items { get; set; }
        }

        /// <summary>
        /// The DateTime, bool and int fields are value types, so an absent key reads as
        /// DateTime.MinValue, false or 0, which is the same as an explicit false or zero.
        /// </summary>
        public class Item
        {
            public string __objType { get; set; }
            public DateTime authored { get; set; }
            public string editorId { get; set; }
            public string grantId { get; set; }
            public DateTime edited { get; set; }
            public Referencefields referenceFields { get; set; }
            public bool active { get; set; }
            public DateTime validFrom { get; set; }
            public string authorId { get; set; }
            public DateTime validUntil { get; set; }
            public int licensedItemCount { get; set; }
            public string id { get; set; }
            /// <summary>
            /// Elements are untyped, so callers must inspect or cast whatever the deserializer
            /// produced for each one.
            /// </summary>
            public object[] rel_Relations { get; set; }

        }

        public class Referencefields
        {
            public string __objType { get; set; }
            public Entry[] Entries { get; set; }
        }

        /// <summary>
        /// Declares value before key, unlike Entry1, but declaration order has no effect on binding
        /// by name.
        /// </summary>
        public class Entry
        {
            public string __objType { get; set; }
            public Value value { get; set; }
            public Key key { get; set; }
           
        }

        public class Value
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }

        public class Key
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }

        public class Entitlement
        {
            public string __objType { get; set; }
            public DateTime authored { get; set; }
            public string editorId { get; set; }
            public DateTime edited { get; set; }
            /// <summary>
            /// Typed as Referencefields1, which is structurally the same as Referencefields but a
            /// separate type, so helpers written for item reference fields do not accept it.
            /// </summary>
            public Referencefields1 referenceFields { get; set; }
            public string description { get; set; }
            public string title { get; set; }
            public string authorId { get; set; }
            public bool defaultEntitlement { get; set; }
            public string id { get; set; }
            /// <summary>
            /// Each element pairs a relation descriptor (multiplicity and related object type) with
            /// the list of objects on the other end of that relation.
            /// </summary>
            public Rel_Relations[] rel_Relations { get; set; }
        }

        public class Referencefields1
        {
            public string __objType { get; set; }
            public Entry1[] Entries { get; set; }
        }

        public class Entry1
        {
            public string __objType { get; set; }
            public Key1 key { get; set; }
            public Value1 value { get; set; }
        }

        public class Key1
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }

        public class Value1
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }

        public class Rel_Relations
        {
            public Rel_Relation rel_Relation { get; set; }
            public Rel_Relatedobjectlist rel_RelatedObjectList { get; set; }
        }

        public class Rel_Relation
        {
            public string __objType { get; set; }
            public string multiplicity { get; set; }
            public string relatedObjectType { get; set; }
        }

        public class Rel_Relatedobjectlist
        {
            public string __objType { get; set; }
            public Rel_Relatedobjects[] rel_RelatedObjects { get; set; }
        }

        /// <summary>
        /// Has the same fields as Item, yet is a separate class, so a field added to one is not
        /// picked up by the other.
        /// </summary>
        public class Rel_Relatedobjects
        {
            public string __objType { get; set; }
            public DateTime authored { get; set; }
            public string editorId { get; set; }
            public string grantId { get; set; }
            public DateTime edited { get; set; }
            public Referencefields2 referenceFields { get; set; }
            public bool active { get; set; }
            public DateTime validFrom { get; set; }
            public string authorId { get; set; }
            public DateTime validUntil { get; set; }
            public int licensedItemCount { get; set; }
            public string id { get; set; }
            /// <summary>
            /// At this second level the relations fall back to object[], so typed navigation stops
            /// here and deeper data comes through untyped.
            /// </summary>
            public object[] rel_Relations { get; set; }
        }

        public class Referencefields2
        {
            public string __objType { get; set; }
            public Entry2[] Entries { get; set; }
        }

        public class Entry2
        {
            public string __objType { get; set; }
            public Value2 value { get; set; }
            public Key2 key { get; set; }
        }

        public class Value2
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }

        public class Key2
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }
    }
}
