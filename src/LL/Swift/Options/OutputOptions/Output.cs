/*
 * Output settings for the property grid. Output groups a Project with data file options, Project
 * holds three strings, and SystemFieldAlias maps each sft_ system field to a configurable name.
 * Each class names itself as its TypeConverter, so the grid can expand it in place. In
 * SystemFieldAlias the UseDefaults and AliasesLoaded flags work together so that defaults apply
 * until aliases are loaded or chosen.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SydaVan.LL.Swift.Options.OutputOptions
{
	/// <summary>
	/// Summary description for Output.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(Output))]
	[Category("Inputs and Output")]
	[Description("Expand to change the output default settings for the application.")]
	public class Output : ExpandableObjectConverter 
	{
		#region Public Properties

		public Project Project
		{
			get { return _project; }
			set { _project = value; }
		}

		public SydaVan.IO.Options.DataFileOptions OutputOptions
		{
			get { return _outputOptions; }
			set { _outputOptions = value; }
		}

		#region Private Member Attributes
		
		/// <summary>
		/// Both parts are created here, so a new Output never starts with a null Project or a null
		/// options object.
		/// </summary>
		private Project _project = new Project();
		private SydaVan.IO.Options.DataFileOptions _outputOptions = new SydaVan.IO.Options.DataFileOptions();

		#endregion
		
		#endregion
	}

	/// <summary>
	/// Summary description for Project.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(Project))]
	[Category("Output")]
	public class Project : ExpandableObjectConverter
	{
		#region Public Properties
		
		public string Id
		{
			get { return _id; }
			set	{ _id = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}
		
		public string Client
		{
			get { return _client; }
			set { _client = value; }
		}

		#endregion	
		#region Private Member Attributes

		/// <summary>
		/// All three start null and are stored as given, with no check or trimming.
		/// </summary>
		private string _id;
		private string _description;
		private string _client;
	
		#endregion	
	}

	/// <summary>
	/// Summary description for SystemFieldAlias.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(SystemFieldAlias))]
	public class SystemFieldAlias : ExpandableObjectConverter
	{
		#region Public Properties
		
		/// <summary>
		/// Reads true until aliases are loaded, and only then returns the stored choice; any
		/// assignment also marks aliases as loaded. Example: a new object reads true, and setting
		/// false stores loaded true and choice false, so it then reads false. When XML lists
		/// UseDefaults before AliasesLoaded, a saved true/false pair first sets both flags true.
		/// AliasesLoaded then restores loaded to false, so the getter still returns true and the
		/// round trip keeps the unloaded state.
		/// </summary>
		public bool UseDefaults
		{
			get { return !_aliasesLoaded || _useDefaults; }
			set { _aliasesLoaded = true; _useDefaults = value; }
		}
		
		/// <summary>
		/// Hidden from the property grid only; XmlSerializer still writes and reads it. Setting it
		/// directly changes what UseDefaults returns without touching the stored choice. For
		/// example, setting it true while the stored choice is still the initial false makes
		/// UseDefaults read false.
		/// </summary>
		[Browsable(false)]
		public bool AliasesLoaded
		{
			get { return _aliasesLoaded; }
			set { _aliasesLoaded = value; }
		}

		/// <summary>
		/// Each sft_ property gets and sets one alias string with no check. Null, empty, or a name
		/// shared with another field are all kept exactly as given.
		/// </summary>
		public string sft_Mailsort	
		{ 
			get { return _sft_Mailsort		; }
            set { _sft_Mailsort	= value		;}
		}

		public string sft_CBC 		
		{ 
			get { return _sft_CBC 			; }
            set { _sft_CBC 		= value		;}
		}

		public string sft_DPS 		
		{ 
			get { return _sft_DPS 			; }
			set { _sft_DPS 		= value		;}
		}
		
		public string sft_DPS_Hash
		{
			get { return _sft_DPS_Hash; }
			set { _sft_DPS_Hash = value; }
		}

		public string sft_DPSCheckSum
		{
			get { return _sft_DPSCheckSum; }
			set { _sft_DPSCheckSum = value; }
		}

		public string sft_BagNo 		
		{ 
			get { return _sft_BagNo 		; }
            set { _sft_BagNo 	= value		;}
		}

		public string sft_BagID 		
		{ 
			get { return _sft_BagID 		; }
            set { _sft_BagID 	= value		;}
		}

		public string sft_BagBreak	 	
		{ 
			get { return _sft_BagBreak		; }
            set { _sft_BagBreak	= value		;}
		}

		public string sft_MBreak		
		{ 
			get { return _sft_MBreak		; }
            set { _sft_MBreak	= value		;}
		}

		public string sft_BagStart	 	
		{ 
			get { return _sft_BagStart		; }
            set { _sft_BagStart	= value		;}
		}

		public string sft_Sequence	 	
		{ 
			get { return _sft_Sequence		; }
            set { _sft_Sequence	= value		;}
		}

		public string sft_InSeq		 	
		{ 
			get { return _sft_InSeq			; }
            set { _sft_InSeq 	= value		;}
		}

		public string sft_Flags		 	
		{ 
			get { return _sft_Flags			; }
            set { _sft_Flags	= value		;}
		}

		public string sft_TNTZonalCode	
		{ 
			get { return _sft_TNTZonalCode	; }
            set { _sft_TNTZonalCode = value	;}
		}

		public string sft_ZonalCode	
		{ 
			get { return _sft_ZonalCode		; }
            set { _sft_ZonalCode = value	;}
		}

		public string sft_TNT_E2E	 	
		{ 
			get { return _sft_TNT_E2E		; }
            set { _sft_TNT_E2E	= value		;}
		}

		/// <summary>
		/// sft_2D and its eleven numbered variants, sft_2Dx1 to sft_2Dx11, each hold a separate
		/// alias; nothing here links one to another.
		/// </summary>
		public string sft_2D		 	
		{ 
			get { return _sft_2D			; }
            set { _sft_2D 		= value		;}
		}

		public string sft_2Dx1		 	
		{ 
			get { return _sft_2Dx1			; }
            set { _sft_2Dx1 	= value		;}
		}

		public string sft_2Dx2		 	
		{ 
			get { return _sft_2Dx2			; }
            set { _sft_2Dx2 	= value		;}
		}

		public string sft_2Dx3		 	
		{ 
			get { return _sft_2Dx3			; }
            set { _sft_2Dx3 	= value		;}
		}

		public string sft_2Dx4		 	
		{ 
			get { return _sft_2Dx4			; }
            set { _sft_2Dx4 	= value		;}
		}

		public string sft_2Dx5		 	
		{ 
			get { return _sft_2Dx5			; }
            set { _sft_2Dx5 	= value		;}
		}

		public string sft_2Dx6		 	
		{ 
			get { return _sft_2Dx6			; }
            set { _sft_2Dx6 	= value		;}
		}

		public string sft_2Dx7		 	
		{ 
			get { return _sft_2Dx7			; }
            set { _sft_2Dx7 	= value		;}
		}

		public string sft_2Dx8		 	
		{ 
			get { return _sft_2Dx8			; }
            set { _sft_2Dx8 	= value		;}
		}

		public string sft_2Dx9		 	
		{ 
			get { return _sft_2Dx9			; }
            set { _sft_2Dx9 	= value		;}
		}

		public string sft_2Dx10		 	
		{ 
			get { return _sft_2Dx10			; }
            set { _sft_2Dx10 	= value		;}
		}

		public string sft_2Dx11		 	
		{ 
			get { return _sft_2Dx11			; }
            set { _sft_2Dx11 	= value		;}
		}

		public string sft_4S		 	
		{ 
			get { return _sft_4S			; }
            set { _sft_4S 		= value		;}
		}
		
		public string sft_4S_Raw
		{
			get { return _sft_4S_Raw; }
			set { _sft_4S_Raw = value; }
		}

		public string sft_2D_EncodedFields	
		{ 
			get { return _sft_2D_EncodedFields	; }
            set { _sft_2D_EncodedFields = value	;}
		}
		
		#endregion

		#region Private Member Attributes

		/// <summary>
		/// Both start false, so a new object reports UseDefaults as true.
		/// </summary>
		private bool _useDefaults;
		private bool _aliasesLoaded;

		/// <summary>
		/// Each alias starts as the text of its own property name, so an unchanged object maps
		/// every field to itself.
		/// </summary>
		private string _sft_Mailsort		= "sft_Mailsort"		;
		private string _sft_CBC 			= "sft_CBC"			;
		private string _sft_DPS 			= "sft_DPS"			;
		private string _sft_DPS_Hash 		= "sft_DPS_Hash"		;
		private string _sft_DPSCheckSum 	= "sft_DPSCheckSum"	;
		private string _sft_BagNo 			= "sft_BagNo"			;
		private string _sft_BagID 			= "sft_BagID"			;
		private string _sft_BagBreak		= "sft_BagBreak"		;
		private string _sft_MBreak 			= "sft_MBreak"		;
		private string _sft_BagStart		= "sft_BagStart"		;
		private string _sft_Sequence		= "sft_Sequence"		;
		private string _sft_InSeq 			= "sft_InSeq"			;
		private string _sft_Flags 			= "sft_Flags"			;
		private string _sft_TNTZonalCode	= "sft_TNTZonalCode"	;
		private string _sft_ZonalCode		= "sft_ZonalCode"		;
		private string _sft_TNT_E2E 		= "sft_TNT_E2E"		;
		private string _sft_2D 				= "sft_2D"			;
		private string _sft_2Dx1 			= "sft_2Dx1"			;
		private string _sft_2Dx2 			= "sft_2Dx2"			;
		private string _sft_2Dx3 			= "sft_2Dx3"			;
		private string _sft_2Dx4 			= "sft_2Dx4"			;
		private string _sft_2Dx5 			= "sft_2Dx5"			;
		private string _sft_2Dx6 			= "sft_2Dx6"			;
		private string _sft_2Dx7 			= "sft_2Dx7"			;
		private string _sft_2Dx8 			= "sft_2Dx8"			;
		private string _sft_2Dx9 			= "sft_2Dx9"			;
		private string _sft_2Dx10 			= "sft_2Dx10"			;
		private string _sft_2Dx11 			= "sft_2Dx11"			;
		private string _sft_4S 				= "sft_4S"				;
		private string _sft_4S_Raw 			= "sft_4S_Raw"		;
		private string _sft_2D_EncodedFields= "sft_2D_EncodedFields";
		
		#endregion
	}
}
