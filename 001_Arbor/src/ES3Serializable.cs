/*
 * Marker attribute with no members, usable on classes, properties and fields.
 */
using System;
[AttributeUsage(
AttributeTargets.Class
| AttributeTargets.Property
| AttributeTargets.Field)]
public class ES3Serializable : System.Attribute { }
