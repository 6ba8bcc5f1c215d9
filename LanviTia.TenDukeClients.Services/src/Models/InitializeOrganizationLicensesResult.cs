/*
 * Models a nested result payload made of a type tag, a result code, one entitlement, and an
 * objects wrapper whose Items hold records with active flags, validity times and authoring data.
 * Both the items and the entitlement carry reference-field lists of key/value pairs and relation
 * lists, and each relation pairs a descriptor with the objects it reaches. The numbered classes
 * repeat earlier shapes at other depths, so each level binds to its own type. There are no
 * attributes, so binding relies on property names matching the payload keys.
 */
using System;

namespace LanviTia.TenDukeClients.Services.Models
{
#pragma warning disable CS8618 // Non-nullable property must contain a non-null value when exiting constructor.
    public class InitializeOrganizationLicensesResult
    {
        public string __objType { get; set; }
        /// <summary>
        /// This type resolves to the nested Entitlement class below, not Models.Entitlement,
        /// because a nested type hides the namespace type inside this class. The two are not
        /// interchangeable.
        /// </summary>
        public Entitlement entitlement { get; set; }
        public Objects objects { get; set; }
        public string resultCode { get; set; }

        public class Objects
        {
            public string __objType { get; set; }
            /// <summary>
            /// Null rather than empty when the payload has no Items key.
            /// </summary>
            public Item[] Items { get; set; }
        }

        public class Item
        {
            public string __objType { get; set; }
            public bool active { get; set; }
            /// <summary>
            /// Non-nullable, so an absent timestamp becomes default(DateTimeOffset), 0001-01-01 at
            /// offset zero, rather than null. The same holds for edited, validFrom and every other
            /// DateTimeOffset in this file.
            /// </summary>
            public DateTimeOffset authored { get; set; }
            public string authorId { get; set; }
            public string description { get; set; }
            public DateTimeOffset edited { get; set; }
            public string editorId { get; set; }
            public string id { get; set; }
            /// <summary>
            /// Reference fields arrive as a list of key/value entries, not as a dictionary. To read
            /// one, scan Entries for an entry whose key.value matches and take its value.value.
            /// </summary>
            public Referencefields referenceFields { get; set; }
            /// <summary>
            /// Each element pairs a relation descriptor (multiplicity, related object type,
            /// relation type) with the list of objects reached through it.
            /// </summary>
            public Rel_Relations[] rel_Relations { get; set; }
            public string title { get; set; }
            public DateTimeOffset validFrom { get; set; }
        }

        public class Referencefields
        {
            public string __objType { get; set; }
            public Entry[] Entries { get; set; }
        }

        /// <summary>
        /// Both sides of an entry are wrapped objects with their own type tag, so the actual
        /// strings sit one level down in key.value and value.value.
        /// </summary>
        public class Entry
        {
            public string __objType { get; set; }
            public Key key { get; set; }
            public Value value { get; set; }
        }

        public class Key
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }

        public class Value
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }

        public class Rel_Relations
        {
            public Rel_Relatedobjectlist rel_RelatedObjectList { get; set; }
            public Rel_Relation rel_Relation { get; set; }
        }

        public class Rel_Relation
        {
            public string __objType { get; set; }
            public string multiplicity { get; set; }
            public string relatedObjectType { get; set; }
            public string relationType { get; set; }
        }

        public class Rel_Relatedobjectlist
        {
            public string __objType { get; set; }
            public Rel_Relatedobjects[] rel_RelatedObjects { get; set; }
        }

        public class Rel_Relatedobjects
        {
            public string __objType { get; set; }
            public bool active { get; set; }
            public DateTimeOffset authored { get; set; }
            public string authorId { get; set; }
            public string description { get; set; }
            public string displayName { get; set; }
            public DateTimeOffset edited { get; set; }
            public string editorId { get; set; }
            public string id { get; set; }
            public string name { get; set; }
            /// <summary>
            /// Typed as object[], so relations nested below this level are not bound to any class
            /// here and stay in whatever untyped form the serializer produces.
            /// </summary>
            public object[] rel_Relations { get; set; }
            /// <summary>
            /// Carries a count and its own reference-field entries alongside authoring data.
            /// </summary>
            public Relationattributeobject relationAttributeObject { get; set; }
        }

        public class Relationattributeobject
        {
            public string __objType { get; set; }
            public DateTimeOffset authored { get; set; }
            public string authorId { get; set; }
            /// <summary>
            /// A plain int, so an absent count reads as 0 and cannot be told apart from an explicit
            /// zero.
            /// </summary>
            public int count { get; set; }
            public string id { get; set; }
            public Referencefields1 referenceFields { get; set; }
        }

        /// <summary>
        /// Has the same shape as Referencefields. Entry1, Key1 and Value1 likewise match Entry, Key
        /// and Value, so the same key.value lookup applies.
        /// </summary>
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

        public class Value1
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }

        public class Key1
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }

        public class Entitlement
        {
            public string __objType { get; set; }
            public DateTimeOffset authored { get; set; }
            public string authorId { get; set; }
            /// <summary>
            /// A plain bool, so a missing key reads as false.
            /// </summary>
            public bool defaultEntitlement { get; set; }
            public string description { get; set; }
            public string id { get; set; }
            public Referencefields2 referenceFields { get; set; }
            /// <summary>
            /// Relations of the entitlement. Rel_Relation1 has no relationType, so only
            /// multiplicity and related object type are kept at this level.
            /// </summary>
            public Rel_Relations1[] rel_Relations { get; set; }
            public string title { get; set; }
        }

        public class Referencefields2
        {
            public string __objType { get; set; }
            public Entry2[] Entries { get; set; }
        }

        public class Entry2
        {
            public string __objType { get; set; }
            public Key2 key { get; set; }
            public Value2 value { get; set; }
        }

        public class Key2
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }

        public class Value2
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }

        public class Rel_Relations1
        {
            public Rel_Relatedobjectlist1 rel_RelatedObjectList { get; set; }
            public Rel_Relation1 rel_Relation { get; set; }
        }

        public class Rel_Relation1
        {
            public string __objType { get; set; }
            public string multiplicity { get; set; }
            public string relatedObjectType { get; set; }
        }

        public class Rel_Relatedobjectlist1
        {
            public string __objType { get; set; }
            public Rel_Relatedobjects1[] rel_RelatedObjects { get; set; }
        }

        /// <summary>
        /// Each related object has a grant id, an item count and a validity window. An absent
        /// licensedItemCount reads as 0, and an absent validUntil reads as default(DateTimeOffset),
        /// not null.
        /// </summary>
        public class Rel_Relatedobjects1
        {
            public string __objType { get; set; }
            public bool active { get; set; }
            public DateTimeOffset authored { get; set; }
            public string authorId { get; set; }
            public string grantId { get; set; }
            public string id { get; set; }
            public int licensedItemCount { get; set; }
            public Referencefields3 referenceFields { get; set; }
            public DateTimeOffset validFrom { get; set; }
            public DateTimeOffset validUntil { get; set; }
        }

        public class Referencefields3
        {
            public string __objType { get; set; }
            public Entry3[] Entries { get; set; }
        }

        public class Entry3
        {
            public string __objType { get; set; }
            public Key3 key { get; set; }
            public Value3 value { get; set; }
        }

        public class Value3
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }

        public class Key3
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }
    }
#pragma warning restore CS8618 // Non-nullable property must contain a non-null value when exiting constructor.
}
