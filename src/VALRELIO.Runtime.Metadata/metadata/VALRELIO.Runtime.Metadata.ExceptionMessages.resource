<?xml version="1.0" encoding="utf-8"?>
<resource>
  <name>ExceptionMessages</name>
  <alias>
    <zh-CN>元数据异常消息</zh-CN>
    <en-US>Metadata exception messages</en-US>
  </alias>
  <namespace>VALRELIO.Runtime.Metadata</namespace>
  <items>
    <resourceItem>
      <name>000002$JOIN_CONDITION_NOT_SUPPORT_MULTILINGUAL</name>
      <value>
        <zh-CN>连接条件不支持多语言属性【{0}】</zh-CN>
        <en-US>The join condition does not support the multilingual property [{0}]</en-US>
      </value>
      <usedInServer>true</usedInServer>
    </resourceItem>
    <resourceItem>
      <name>000012$CAN_NOT_FIND_PROPERTY</name>
      <value>
        <zh-CN>在【{0}】中找不到属性【{1}】</zh-CN>
        <en-US>Cannot find the property [{1}] in [{0}]</en-US>
      </value>
      <usedInServer>true</usedInServer>
    </resourceItem>
    <resourceItem>
      <name>000014$METADATA_TABLE_IS_NULL</name>
      <value>
        <zh-CN>实体【{0}】没有映射的数据表</zh-CN>
        <en-US>The entity [{0}] is not mapped to a table</en-US>
      </value>
      <usedInServer>true</usedInServer>
    </resourceItem>
    <resourceItem>
      <name>000016$FAILURE_PUBLISH_DYNAMICBIZCIOMONENT</name>
      <value>
        <zh-CN>发布动态业务组件【{0}】失败</zh-CN>
        <en-US>Failed to publish the dynamic business component [{0}]</en-US>
      </value>
      <usedInServer>true</usedInServer>
    </resourceItem>
    <resourceItem>
      <name>000017$FAILURE_REMOVE_DYNAMICBIZCIOMONENT</name>
      <value>
        <zh-CN>删除动态业务组件【{0}】失败</zh-CN>
        <en-US>Failed to remove the dynamic business component [{0}]</en-US>
      </value>
      <usedInServer>true</usedInServer>
    </resourceItem>
    <resourceItem>
      <name>000018$NOT_FOUND_DYNAMICBIZCIOMONENT</name>
      <value>
        <zh-CN>找不到动态业务组件【{0}】</zh-CN>
        <en-US>The dynamic business component [{0}] was not found</en-US>
      </value>
      <usedInServer>true</usedInServer>
    </resourceItem>
  </items>
</resource>
