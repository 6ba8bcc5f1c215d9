/*
 * Maps the root <diving> XML element, with no namespace, for XmlSerializer. It holds the meet's
 * title, creator, contact, website, format version, start and end dates, its events and a
 * timetable. Every property only reads and writes its backing field, so values are kept exactly as
 * read, without checks.
 */
using System;
using System.Xml.Serialization;

namespace LanviTia.Gen7.Diving.Common.Models
{
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public partial class diving {
    
    private string contactField;
    
    private string creatorField;
    
    private System.DateTime enddateField;
    
    private divingEvent1[] eventField;
    
    private System.DateTime startdateField;
    
    private timeTableEntry[] timetableField;
    
    private string titleField;
    
    private decimal versionField;
    
    private string websiteField;
    
    public string contact {
        get {
            return this.contactField;
        }
        set {
            this.contactField = value;
        }
    }
    
    public string creator {
        get {
            return this.creatorField;
        }
        set {
            this.creatorField = value;
        }
    }
    
    /// <summary>
    /// DataType date makes the serializer write and read only the date part, without a time.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime startdate {
        get {
            return this.startdateField;
        }
        set {
            this.startdateField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime enddate {
        get {
            return this.enddateField;
        }
        set {
            this.enddateField = value;
        }
    }
    
    /// <summary>
    /// Each event is a repeated &lt;event&gt; element directly under &lt;diving&gt;, with no
    /// wrapping element.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("event")]
    public divingEvent1[] @event {
        get {
            return this.eventField;
        }
        set {
            this.eventField = value;
        }
    }
    
    /// <summary>
    /// Unlike the events, the timetable is a &lt;timetable&gt; wrapper holding &lt;event&gt;
    /// children, and its items are not nillable.
    /// </summary>
    [System.Xml.Serialization.XmlArrayItemAttribute("event", IsNullable=false)]
    public timeTableEntry[] timetable {
        get {
            return this.timetableField;
        }
        set {
            this.timetableField = value;
        }
    }
    
    public string title {
        get {
            return this.titleField;
        }
        set {
            this.titleField = value;
        }
    }
    
    public decimal version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    public string website {
        get {
            return this.websiteField;
        }
        set {
            this.websiteField = value;
        }
    }
}
}
