/*
 * Classifies the device into Low, Mid or Hight tiers from its processor count. The tier is
 * computed on the first GetEPR call and cached in a static field.
 */
using UnityEngine;

public class EquipmentRate
{
    /// <summary>
    /// 设备性能表
    /// </summary>
    public enum EPR
    {
        None = 0,
        Low = 1,
        Mid = 2,
        Hight = 3,
    }
    //当前设备性能表
    public static EquipmentRate.EPR currentEPR = EquipmentRate.EPR.None;
    //初始化设备性能表
    public static void InitERP()
    {
        int cpuCount = SystemInfo.processorCount;
        // One core gives Low, exactly two gives Mid, and three or more gives Hight.
        if (cpuCount < 2)
        {
            currentEPR = EPR.Low;
        }else if (cpuCount == 2)
        {
            currentEPR = EPR.Mid;
        }else
        {
            currentEPR = EPR.Hight;
        }
    }
    //获取设备性能表
    public static EquipmentRate.EPR GetEPR()
    {
        if (currentEPR == EPR.None)
        {
            InitERP();
        }
        return currentEPR;
    }

}
