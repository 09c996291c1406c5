using System.Collections.Generic;

namespace AdjustPriceControl
{
    /// <summary>
    /// 系统取费系数设置
    /// </summary>
    public class SetProjectFee : AdjustPriceUserControl
    {
        /// <summary>
        /// 系统取费类型
        /// </summary>
        public FeeTypeRoot _feeType;
        /// <summary>
        /// 系统取费价格段
        /// </summary>
        public List<FeeSection> _feeSectionList;

        /// <summary>
        /// 读取系统取费设置
        /// </summary>
        public void Init()
        {
            _feeType = ProjectFeeHelper.GetSystemFeeType();
            _feeSectionList = ProjectFeeHelper.GetSystemFeeSectionList();
            // The fee type and the price sections are both read and kept in the fields first, then
            // handed to InitiFee together.
            InitiFee(_feeType, _feeSectionList);
        }
    }
}
