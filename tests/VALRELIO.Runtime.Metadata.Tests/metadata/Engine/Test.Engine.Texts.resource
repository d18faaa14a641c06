<?xml version="1.0" encoding="utf-8"?>
<resource>
  <name>Texts</name>
  <namespace>Test.Engine</namespace>
  <items>
    <resourceItem>
      <name>900001$TEST_GREETING</name>
      <value>
        <zh-CN>你好，{0}</zh-CN>
        <en-US>Hello, {0}</en-US>
      </value>
      <usedInServer>true</usedInServer>
      <usedInClient>false</usedInClient>
    </resourceItem>
  </items>
</resource>
