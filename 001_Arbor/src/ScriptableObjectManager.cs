/*
 * Exposes six data assets, assigned in the inspector, through static properties that read them
 * from the singleton instance, so any code can reach settings, attack, enemy, effect, constant and
 * TVManData values without holding a reference. Each getter dereferences Instance, so the manager
 * object must exist before any of these are read.
 */
using UnityEngine;

public class ScriptableObjectManager : SingletonMonoBehaviour<ScriptableObjectManager>
{
    [SerializeField] private DEEEERSettingScriptable dEEEERSetting;
    public static DEEEERSettingScriptable DEEEERSetting { get => Instance.dEEEERSetting; }

    [SerializeField] private DeerAttackDataScriptable deerAttackData;
    public static DeerAttackDataScriptable DeerAttackData { get => Instance.deerAttackData; }

    [SerializeField] private EnemyDataScriptable enemyData;
    public static EnemyDataScriptable EnemyData { get => Instance.enemyData; }

    [SerializeField] private EffectDataScriptable effectData;
    public static EffectDataScriptable EffectData { get => Instance.effectData; }

    [SerializeField] private ConstantScriptable constant;
    public static ConstantScriptable Constant { get => Instance.constant; }

    [SerializeField] private TVManData tvManData;
    public static TVManData TVManData { get => Instance.tvManData; }
}
