namespace LorveDex.GeoPres
{

	/// <summary>
	/// Defines the types of IHO presentation.
	/// </summary>
	public enum PresentationTypeEnum
	{
		/// <summary>
		/// Defines S52 prescriptive presentation.
		/// </summary>
		S52 = 0,	//S52 presentation.
		/// <summary>
		/// Defines S52 Int`l symbologies are used when S52 and/or S52 Int`l symbologies are matched.
		/// </summary>
		INT = 1		//S52 prescriptive, S52 Int`l descriptive symbols are used.
	}

	/// <summary>
	/// Defines the systems types associated with a display.
	/// </summary>
	public enum DisplayTypeEnum
	{
		/// <summary>
		/// Defines unknown display type.
		/// </summary>
		Unknown,
		/// <summary>
		/// Defines mandatory system display.
		/// </summary>
		Base,
		/// <summary>
		/// Defines standard display.
		/// </summary>
		Standard,
		/// <summary>
		/// Defines other display.
		/// </summary>
		Other,
		/// <summary>
		/// Defines a custom display.
		/// </summary>
		Custom
	}

	/// <summary>
	/// Defines the palette types used by S-52.
	/// </summary>
	public enum PaletteTypeEnum
	{
		/// <summary>
		/// Palette entries follow S-52 lighting conditions from daylight through dusk to night.
		/// </summary>
		Day,
		DayBlackBack,
		DayWhiteBack,
		Dusk,
		Night
	}

	/// <summary>
	/// Defines the S52 symbology types used by the application.
	/// </summary>
	public enum S52SymbologyTypeEnum
	{
		/// <summary>
		/// Defines traditional symbology (symbols representation).
		/// </summary>
		Traditional,
		/// <summary>
		/// Defines simplified symbology (point &amp; color representation).
		/// </summary>
		Simplified
	}
}
