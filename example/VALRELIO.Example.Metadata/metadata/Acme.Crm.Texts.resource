<?xml version="1.0" encoding="utf-8"?>
<resource>
  <name>Texts</name>
  <alias>
    <zh-CN>客户管理文本</zh-CN>
    <en-US>CRM texts</en-US>
  </alias>
  <namespace>Acme.Crm</namespace>
  <sysVersion>1.0</sysVersion>
  <items>
    <resourceItem>
      <name>CUSTOMER_NOT_FOUND</name>
      <value>
        <zh-CN>找不到客户【{0}】</zh-CN>
        <en-US>The customer [{0}] was not found</en-US>
      </value>
    </resourceItem>
    <resourceItem>
      <name>CREDIT_LIMIT_EXCEEDED</name>
      <value>
        <zh-CN>客户【{0}】的订单金额超过信用额度</zh-CN>
        <en-US>The orders of the customer [{0}] exceed the credit limit</en-US>
      </value>
    </resourceItem>
    <resourceItem>
      <name>SAVE_SUCCEEDED</name>
      <value>
        <zh-CN>保存成功</zh-CN>
        <en-US>Saved</en-US>
      </value>
    </resourceItem>
  </items>
</resource>