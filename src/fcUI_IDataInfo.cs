/// <summary>
/// Reports the data key of a UI element.
/// </summary>
public interface fcUI_IDataInfo
{
	int p_data_key { get; }
}
