<?xml version="1.0" encoding="utf-8"?>
<!-- Stand-in for the phone SDK's markup compile: writes a view's InitializeComponent() and a field
     for each x:Name. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
                xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
  <xsl:output method="text" />
  <xsl:param name="Uri" />

  <xsl:template match="/*">
    <xsl:variable name="namespace">
      <xsl:call-template name="Namespace">
        <xsl:with-param name="name" select="@x:Class" />
      </xsl:call-template>
    </xsl:variable>
    <xsl:text>// &lt;auto-generated /&gt;
namespace </xsl:text><xsl:value-of select="$namespace" /><xsl:text>
{
    public partial class </xsl:text><xsl:value-of select="substring-after(@x:Class, concat($namespace, '.'))" /><xsl:text>
    {
        private bool _contentLoaded;
</xsl:text>
    <xsl:for-each select="//*[@x:Name]">
      <xsl:text>        internal global::</xsl:text><xsl:call-template name="Type" /><xsl:value-of select="concat(' ', @x:Name, ';')" /><xsl:text>
</xsl:text>
    </xsl:for-each>
    <xsl:text>
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            global::System.Windows.Application.LoadComponent(this, new global::System.Uri("</xsl:text><xsl:value-of select="$Uri" /><xsl:text>", global::System.UriKind.Relative));
</xsl:text>
    <xsl:for-each select="//*[@x:Name]">
      <xsl:text>            this.</xsl:text><xsl:value-of select="@x:Name" /><xsl:text> = (global::</xsl:text><xsl:call-template name="Type" /><xsl:text>)this.FindName("</xsl:text><xsl:value-of select="@x:Name" /><xsl:text>");
</xsl:text>
    </xsl:for-each>
    <xsl:text>        }
    }
}
</xsl:text>
  </xsl:template>

  <!-- All of a dotted name but its last part. -->
  <xsl:template name="Namespace">
    <xsl:param name="name" />
    <xsl:value-of select="substring-before($name, '.')" />
    <xsl:if test="contains(substring-after($name, '.'), '.')">
      <xsl:text>.</xsl:text>
      <xsl:call-template name="Namespace">
        <xsl:with-param name="name" select="substring-after($name, '.')" />
      </xsl:call-template>
    </xsl:if>
  </xsl:template>

  <!-- The element's CLR type: its clr-namespace, or the controls of the default namespace. -->
  <xsl:template name="Type">
    <xsl:choose>
      <xsl:when test="starts-with(namespace-uri(), 'clr-namespace:')">
        <xsl:value-of select="substring-before(concat(substring-after(namespace-uri(), 'clr-namespace:'), ';'), ';')" />
      </xsl:when>
      <xsl:otherwise>System.Windows.Controls</xsl:otherwise>
    </xsl:choose>
    <xsl:text>.</xsl:text><xsl:value-of select="local-name()" />
  </xsl:template>
</xsl:stylesheet>
