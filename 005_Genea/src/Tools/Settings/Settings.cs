/*
 * Keeps settings in an XML file under a root <settings> element, each addressed by an XPath
 * relative to that root. Reads return a given default when the node is missing, and every write
 * updates the in-memory document and saves the whole file at once. Simple values are stored as
 * text, while other objects are stored as XML-serialized content with a type attribute naming
 * their type. The generic GetSetting picks the matching form by T.
 */
using System;
using System.IO;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace Genea.Tools.Settings
{
	public class Settings
	{
		private XmlDocument xmlDocument;
		private string documentPath;
		
		public Settings( string DocumentPath )
		{
			xmlDocument = new XmlDocument();
			// External resources are not resolved when the file is loaded.
			xmlDocument.XmlResolver = null;
			documentPath = DocumentPath;
			try
			{
				xmlDocument.Load( documentPath );
			}
			catch
			{
				// Any load failure, such as a missing file or invalid XML, starts an empty
				// document, which reaches disk only on the first PutSetting.
				xmlDocument.LoadXml( "<settings></settings>" );
			}
		}
		
		public int GetSetting( string xPath, int defaultValue )
		{
			return Convert.ToInt32( GetSetting( xPath, Convert.ToString( defaultValue ) ) );
		}
		
		public void PutSetting( string xPath, int value )
		{
			PutSetting( xPath, Convert.ToString( value ) );
		}
		
		public float GetSetting( string xPath, float DefaultValue )
		{
			// Text is formatted and parsed with the current culture, unlike the DateTime
			// overloads, which fix en-US.
			return Convert.ToSingle( GetSetting( xPath, Convert.ToString( DefaultValue ) ) );
		}
		
		public void PutSetting( string xPath, float Value )
		{
			PutSetting( xPath, Convert.ToString( Value ) );
		}

		public bool GetSetting( string xPath, bool DefaultValue )
		{
			return Convert.ToBoolean( GetSetting( xPath, Convert.ToString( DefaultValue ) ) );
		}
		
		public void PutSetting( string xPath, bool Value )
		{
			PutSetting( xPath, Convert.ToString( Value ) );
		}
		
		public string GetSetting( string xPath, string DefaultValue )
		{
			// The path is taken below the root, so "window/width" selects settings/window/width,
			// and only the first match is used.
			XmlNode xmlNode = xmlDocument.SelectSingleNode( "settings/" + xPath );
			if( xmlNode != null )
			{
				return xmlNode.InnerText;
			}
			return DefaultValue;
		}
		
		public void PutSetting( string xPath, string value )
		{
			XmlNode xmlNode = xmlDocument.SelectSingleNode( "settings/" + xPath );
			if( xmlNode == null )
			{
				// Creates every missing element along the path before its text is set.
				xmlNode = createMissingNode( "settings/" + xPath );
			}
			
			xmlNode.InnerText = value;
			xmlDocument.Save( documentPath );
		}
		
		public object GetSetting( string xPath, object DefaultValue )
		{
			XmlNode xmlNode = xmlDocument.SelectSingleNode( "settings/" + xPath );
			if( xmlNode != null )
			{
				try
				{
					// A type name that cannot be loaded returns the default.
					Type type = Type.GetType( xmlNode.Attributes[ "type" ].Value, true );
					XmlSerializer xmlSerializer = new XmlSerializer( type );
					StringReader stringReader = new StringReader( xmlNode.InnerXml );
					return xmlSerializer.Deserialize( stringReader );
				}
				catch( global::System.TypeLoadException )
				{
					return DefaultValue;
				}
			}
			return DefaultValue;
		}
		
		public void PutSetting( string xPath, object Value )
		{
			XmlNode xmlNode = xmlDocument.SelectSingleNode( "settings/" + xPath );
			// Value must not be null, because its runtime type decides both the type attribute and
			// the serializer.
			Type type = Value.GetType();
			if( xmlNode == null )
			{
				xmlNode = createMissingNode( "settings/" + xPath );
			}
			// The type is written each time, so a node that held another type or none reads back
			// as the value stored now.
			XmlNode attribute = xmlDocument.CreateNode( XmlNodeType.Attribute, "type", "" );
			attribute.Value = type.AssemblyQualifiedName;
			xmlNode.Attributes.SetNamedItem( attribute );
			
			XmlSerializer xmlSerializer = new XmlSerializer( type );
			StringWriter stringWriter = new StringWriter();
			xmlSerializer.Serialize( stringWriter, Value );
			string objectXml = stringWriter.ToString();
			
			int spacesLocation = objectXml.IndexOf( '\n' );
			// Drops the first line, the XML declaration the serializer writes, so only the
			// object's element goes inside the node.
			objectXml = objectXml.Substring( spacesLocation + 1 );
			
			xmlNode.InnerXml = objectXml;
			xmlDocument.Save( documentPath );
		}
		
		private XmlNode createMissingNode( string xPath )
		{
			// For "settings/window/width" with only <settings> present, "settings" exists, then
			// <window></window> is appended to settings, then <width></width> to window, and the
			// width node is returned. Each part is pasted into markup, so it must be a plain
			// element name.
			string[] xPathParts = xPath.Split( '/' );
			string currentPath = "";
			XmlNode previousNode = null;
			XmlNode currentNode = xmlDocument.SelectSingleNode( "settings" );
			foreach( string part in xPathParts )
			{
				currentPath = currentPath + part;
				previousNode = xmlDocument.SelectSingleNode( currentPath );
				if( previousNode == null )
				{
					currentNode.InnerXml = currentNode.InnerXml + "<" + part + "></" + part + ">";
				}
				currentNode = xmlDocument.SelectSingleNode( currentPath );
				currentPath = currentPath + '/';
			}
			return currentNode;
		}

		public DateTime GetSetting( string xPath, DateTime DefaultValue )
		{
			// A fixed en-US culture makes the stored text read back the same whatever the current
			// culture is.
			CultureInfo cultureInfo = new CultureInfo( "en-US" );
			return Convert.ToDateTime( GetSetting( xPath, Convert.ToString( 
					DefaultValue, cultureInfo ) ), cultureInfo );
		}
		
		public void PutSetting( string xPath, DateTime Value )
		{
			CultureInfo cultureInfo = new CultureInfo( "en-US" );
			PutSetting( xPath, Convert.ToString( Value, cultureInfo ) );
		}
		
		public T GetSetting<T>( string xPath, T DefaultValue )
		{
			// Takes the typed overload for int, float, bool, string and DateTime, the object
			// overload for any other type.
			object defaultValue = DefaultValue;
			if( typeof( T ) == typeof( int ) ) return (T)(object)GetSetting( xPath, (int)defaultValue );
			if( typeof( T ) == typeof( float ) ) return (T)(object)GetSetting( xPath, (float)defaultValue );
			if( typeof( T ) == typeof( bool ) ) return (T)(object)GetSetting( xPath, (bool)defaultValue );
			if( typeof( T ) == typeof( string ) ) return (T)(object)GetSetting( xPath, (string)defaultValue );
			if( typeof( T ) == typeof( DateTime ) ) return (T)(object)GetSetting( xPath, (DateTime)defaultValue );
			// The object overload deserializes into the type named in the node's attribute, which
			// must be castable to T or the cast throws.
			return (T)GetSetting( xPath, defaultValue );
		}
	}
}
