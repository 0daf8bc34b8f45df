/// <summary>
/// 拾えるものの印（装備品 DEquipment）。
/// </summary>
public interface IGrabbable
{
}
