<?xml version="1.0" encoding="utf-8"?>
<styleLibrary name="InfragisticsDesignerStyleLibrary">
  <styleSet name="Default">
    <style role="Form" backColor="Control" foreColor="ControlText" />
    <style role="Button" backColor="Control" foreColor="ControlText" />
  </styleSet>
</styleLibrary>
