<?xml version="1.0" encoding="utf-8"?>
<!-- Converts a Microsoft Project XML export into the eva document: each element keeps its local
     name in the eva namespace, and Project gets the superior objective's metrics first. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:msp="http://schemas.microsoft.com/project" xmlns="urn:zalvolor.br/2007/eva">

    <xsl:param name="BACObjetivoSuperior"/>
    <xsl:param name="ACObjetivoSuperior"/>
    <xsl:param name="EVObjetivoSuperior"/>
    <xsl:param name="PVObjetivoSuperior"/>
    <xsl:param name="SPIObjetivoSuperior"/>
    <xsl:param name="CPIObjetivoSuperior"/>
    <xsl:param name="SVObjetivoSuperior"/>
    <xsl:param name="CVObjetivoSuperior"/>
    <xsl:param name="ETCObjetivoSuperior"/>
    <xsl:param name="EACObjetivoSuperior"/>
    <xsl:param name="VACObjetivoSuperior"/>

    <xsl:template match="/msp:Project">
        <Project>
            <ObjetivoSuperior>
                <BAC><xsl:value-of select="$BACObjetivoSuperior"/></BAC>
                <AC><xsl:value-of select="$ACObjetivoSuperior"/></AC>
                <EV><xsl:value-of select="$EVObjetivoSuperior"/></EV>
                <PV><xsl:value-of select="$PVObjetivoSuperior"/></PV>
                <SPI><xsl:value-of select="$SPIObjetivoSuperior"/></SPI>
                <CPI><xsl:value-of select="$CPIObjetivoSuperior"/></CPI>
                <SV><xsl:value-of select="$SVObjetivoSuperior"/></SV>
                <CV><xsl:value-of select="$CVObjetivoSuperior"/></CV>
                <ETC><xsl:value-of select="$ETCObjetivoSuperior"/></ETC>
                <EAC><xsl:value-of select="$EACObjetivoSuperior"/></EAC>
                <VAC><xsl:value-of select="$VACObjetivoSuperior"/></VAC>
            </ObjetivoSuperior>
            <xsl:apply-templates/>
        </Project>
    </xsl:template>

    <xsl:template match="*">
        <xsl:element name="{local-name()}" namespace="urn:zalvolor.br/2007/eva">
            <xsl:apply-templates/>
        </xsl:element>
    </xsl:template>

</xsl:stylesheet>
