namespace Framework.Core.Services.ImageService
{
	public enum IconSize
	{
		/// <summary>
		/// Each value equals the pixel edge, so casting to int gives the dimension.
		/// </summary>
		Icon16 = 16,
		Icon32 = 32,
		Icon48 = 48,
		Icon64 = 64,
		/// <summary>
		/// The size of tree node icons.
		/// </summary>
		NodeSmall = Icon16
	}
}
