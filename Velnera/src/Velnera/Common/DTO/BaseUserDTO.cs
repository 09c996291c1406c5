using System;

namespace Velnera.Common.DTO
{
    #region 基础帐户信息
    /// <summary>
    /// 基础帐户信息
    /// </summary>
    [Serializable]
    public class BaseUserDTO
    {
        /// <summary>
        /// 唯一识码
        /// </summary>
        public Guid guid;
        /// <summary>
        /// 联系人
        /// </summary>
        public string UserName;
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark;
        /// <summary>
        /// 排序Index
        /// </summary>
        public int OrderId;
        /// <summary>
        /// 创建方式
        /// 默认为1,默认为系统手工创建,0=系统匹配,1=系统手工创建,2=导入创建
        /// </summary>
        public short OperateType;
        /// <summary>
        /// 操作备注
        /// </summary>
        public string OperateRemark;
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUserAccount;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime;
        /// <summary>
        /// 最后修改人
        /// </summary>
        public string LastModifyUserAccount;
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime LastModifyTime;
        /// <summary>
        /// 审核人
        /// </summary>
        public string AuditUserAccount;
        /// <summary>
        /// 审核时间
        /// </summary>
        public Nullable<DateTime> AuditTime;
        /// <summary>
        /// 审核状态
        /// </summary>
        public short AuditStatus;
        /// <summary>
        /// 审核备注
        /// </summary>
        public string AuditRemark;
        /// <summary>
        /// 账号id
        /// </summary>
        public string LoginId;
        /// <summary>
        /// 登录密码
        /// </summary>
        public string Passwords;
        /// <summary>
        /// 后台管理密码
        /// </summary>
        public string Passwords4Manage;
        /// <summary>
        /// 账户锁定
        /// </summary>
        public bool IsAccountLocked;
        /// <summary>
        /// 账户注册IP
        /// </summary>
        public string RegisterIP;
        /// <summary>
        /// 用户类型
        /// </summary>
        public int UserType;
        /// <summary>
        /// 传真
        /// </summary>
        public string Fax;
        /// <summary>
        /// 电话
        /// </summary>
        public string Tel;
        /// <summary>
        /// 联系地址
        /// </summary>
        public string Address;
        /// <summary>
        /// 连接地址
        /// </summary>
        public string Url;
        /// <summary>
        /// 默认联系人
        /// </summary>
        public string Contact;
        /// <summary>
        /// 邮政编码
        /// </summary>
        public string ZipCode;
        /// <summary>
        /// 英文简称
        /// </summary>
        public string EnglishShortName;
        /// <summary>
        /// 最大登录数
        /// </summary>
        public int MaxLgoinNumber;
        /// <summary>
        /// 授权截止日期
        /// </summary>
        public Nullable<DateTime> Expiry_Date;
        /// <summary>
        /// 管理员标识
        /// </summary>
        public bool IsAdminLogin;
        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName;
        /// <summary>
        /// 子账号登陆账号
        /// </summary>
        public string SubLoginId;
        /// <summary>
        /// 子账号会员账号
        /// </summary>
        public string SubMemberId;
        /// <summary>
        /// 子账号角色
        /// </summary>
        public string SubRole;
    }
    #endregion
}
