/// <summary>
/// 弾。ProjectileManager.AddProjectile がコンポーネントとして付けて Initialize を呼ぶ。
/// </summary>
public interface IProjectile
{
    void Initialize(ProjectileData projectileData);
}
