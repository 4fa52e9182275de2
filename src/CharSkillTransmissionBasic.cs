/*
 * Holds one entry keyed by _groupCode with its transmission jewely, ticket and goods limit counts.
 */
using UnityEngine;
using System.Xml.Serialization;

public class CharSkillTransmissionBasic
{
    public int _groupCode;
    public int _transmissionJewelyCount;
    public int _transmissionTicketCount;
    public int _goodsLimitCount;
    public int _goodsLimitCountField;
}
