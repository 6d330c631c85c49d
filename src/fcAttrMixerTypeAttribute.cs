/// <summary>
/// Field attribute that tags a field with a voice type, read back through _voice_type.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field)]
public class fcAttrMixerTypeAttribute : System.Attribute
{
	public readonly fcE_VOICE_TYPE _voice_type;

	public fcAttrMixerTypeAttribute(fcE_VOICE_TYPE voice_type)
	{
		_voice_type = voice_type;
	}
}
