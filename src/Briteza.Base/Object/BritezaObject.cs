/*
 * Holds string properties and trees of them: BritezaObject maps keys to text values, and
 * BritezaGraphNode pairs one such object with its child nodes.
 */
using System.Collections.Generic;

namespace Briteza.Base.Object
{
    /// <summary>
    /// 属性集合
    /// </summary>
    public class BritezaObject
    {
        public Dictionary<string, string> properties = new Dictionary<string, string>();

        public void SetPropVal(string _strKey, string _strVal)
        {
            // Overwrites any value already stored under the key.
            properties[_strKey] = _strVal;
        }

        public string GetPropVal(string _strKey)
        {
            string strVal;
            // An absent key gives null, not an empty string.
            return properties.TryGetValue(_strKey, out strVal) ? strVal : null;
        }

        public int GetIntPropVal(string _strKey)
        {
            int iVal;
            // A missing or non-integer value, such as "12a", leaves iVal at 0, so the method
            // returns 0.
            int.TryParse(GetPropVal(_strKey), out iVal);
            return iVal;
        }

        public void SetIntPropVal(string _strKey, int _iVal)
        {
            SetPropVal(_strKey, _iVal.ToString());
        }
    }

    /// <summary>
    /// 树节点：实体及其子节点
    /// </summary>
    public class BritezaGraphNode
    {
        public BritezaObject entity;
        public List<BritezaGraphNode> children = new List<BritezaGraphNode>();
    }
}
