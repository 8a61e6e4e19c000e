<?xml version="1.0" encoding="utf-8"?>
<!-- Test Plan: every section of the file as a table of its values. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/">
    <html>
      <head><title>Test Plan</title></head>
      <body>
        <h1>Test Plan</h1>
        <xsl:for-each select="/*/*">
          <h2><xsl:value-of select="name()"/><xsl:text> </xsl:text><xsl:value-of select="@*"/></h2>
          <table border="1" cellpadding="3">
            <xsl:for-each select=".//*[not(*)]">
              <tr>
                <td>
                  <xsl:for-each select="ancestor-or-self::*[count(ancestor::*) &gt; 1]">
                    <xsl:if test="position() &gt; 1">/</xsl:if>
                    <xsl:value-of select="name()"/>
                  </xsl:for-each>
                </td>
                <td><xsl:value-of select="."/></td>
              </tr>
            </xsl:for-each>
          </table>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
