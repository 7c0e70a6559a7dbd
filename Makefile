# Builds one assembly per part into bin/ with Mono's mcs and resgen; `make test` builds a test
# assembly per part (its own sources plus its tests) and runs them all with nunit-console.
MCS    = mcs -nologo -debug -nowarn:618,612,169,414,219,168,649
BIN    = bin
WORK   = /dev/shm/sytarix-testwork
NUNIT  = /usr/lib/cli/nunit.framework-2.6.3/nunit.framework.dll
ZIPLIB = /usr/lib/mono/gac/ICSharpCode.SharpZipLib/4.84.0.0__1b03e6acf1164f73/ICSharpCode.SharpZipLib.dll
export MONO_IOMAP = all
RUNENV = LD_PRELOAD=$(CURDIR)/$(BIN)/libiomap.so PATH="$(CURDIR)/stubs:$$PATH"

# Product sources of a part: tests (*Test.cs, Tests/) and the starts (*Start.cs) left out.
src   = $(shell find $(1) -name '*.cs' ! -name '*Test.cs' ! -name '*Start.cs' ! -path '*/Tests/*' | sort)
tests = $(shell find $(1) -name '*.cs' \( -name '*Test.cs' -o -path '*/Tests/*' \) | sort)

IFACE = $(BIN)/Sytarix.Interface.dll
DATA  = $(BIN)/Sytarix.Data.dll
EXEC  = $(BIN)/Sytarix.BuildExec.dll
MACRO = $(BIN)/Sytarix.Macro.dll
UI    = $(BIN)/Sytarix.UI.dll
FORMS = -r:System.Windows.Forms.dll -r:System.Drawing.dll -r:System.Design.dll -r:System.Xml.dll
LIBS  = $(BIN)/Core.dll $(BIN)/FileSystem.dll $(BIN)/Compression.dll $(BIN)/DotNet.dll \
        $(BIN)/NUnit.dll $(BIN)/SMTP.dll $(BIN)/VStudio.dll

all: $(BIN)/libiomap.so $(IFACE) $(DATA) $(EXEC) $(MACRO) $(UI) $(LIBS) $(BIN)/SytarixBuildExec.exe \
     $(BIN)/SytarixMacroEditor.exe $(BIN)/SytarixLibraries.xml

$(BIN):
	mkdir -p $(BIN)

# The backslash path mapping that Debian's Mono leaves out (see stubs/iomap/iomap.c).
$(BIN)/libiomap.so: stubs/iomap/iomap.c | $(BIN)
	gcc -shared -fPIC -O2 -o $@ $< -ldl

$(IFACE): $(call src,Sytarix.Interface) | $(BIN)
	$(MCS) -target:library -out:$@ $(FORMS) $^
$(DATA): $(call src,Sytarix.Data) $(IFACE)
	$(MCS) -target:library -out:$@ -r:System.Xml.dll -r:$(IFACE) $(call src,Sytarix.Data)
$(EXEC): $(call src,Sytarix.BuildExec) $(DATA)
	$(MCS) -target:library -out:$@ -r:$(IFACE) -r:$(DATA) $(call src,Sytarix.BuildExec)
$(MACRO): $(call src,Sytarix.Macro) $(EXEC)
	$(MCS) -target:library -out:$@ $(FORMS) -r:$(IFACE) -r:$(DATA) -r:$(EXEC) $(call src,Sytarix.Macro)

UIRES = build/Sytarix.UI.MacroEditor.Command.resources
$(UIRES): Sytarix.UI/MacroEditor/Command.resx
	mkdir -p build && resgen -usesourcepath $< $@
UIREFS = $(FORMS) -r:$(IFACE) -r:$(DATA) -r:$(MACRO)
$(UI): $(call src,Sytarix.UI) $(MACRO) $(UIRES)
	$(MCS) -target:library -out:$@ $(UIREFS) -resource:$(UIRES) $(call src,Sytarix.UI)

$(BIN)/SytarixBuildExec.exe: Sytarix.BuildExec/BuildExecStart.cs $(UI) $(EXEC)
	$(MCS) -target:exe -out:$@ $(UIREFS) -r:$(EXEC) -r:$(UI) $<
$(BIN)/SytarixMacroEditor.exe: Sytarix.UI/MacroEditor/MacroEditorStart.cs $(UI)
	$(MCS) -target:winexe -out:$@ $(UIREFS) -r:$(UI) $<
$(BIN)/SytarixLibraries.xml: Sytarix.BuildExec/SytarixLibraries.xml | $(BIN)
	cp $< $@

# The command libraries: part folder, assembly, extra references.
LIBREFS_Compression = -r:$(ZIPLIB)
LIBREFS_SMTP        = -r:System.Web.dll
$(BIN)/Core.dll:        DIR = Core
$(BIN)/FileSystem.dll:  DIR = FileSystem
$(BIN)/Compression.dll: DIR = Compression
$(BIN)/DotNet.dll:      DIR = DotNet
$(BIN)/NUnit.dll:       DIR = NUnit
$(BIN)/SMTP.dll:        DIR = SMTP
$(BIN)/VStudio.dll:     DIR = VStudio
.SECONDEXPANSION:
$(LIBS): $$(call src,$$(DIR)) $(IFACE)
	$(MCS) -target:library -out:$@ $(FORMS) -r:$(IFACE) $(LIBREFS_$(basename $(notdir $@))) $(call src,$(DIR))

# Test assemblies: the part's sources and tests, with the NUnit 2.0 Assertion stand-in and the
# shared test helpers of tests/.
TESTDLLS = build/tests/Sytarix.BuildExec.Tests.dll build/tests/Sytarix.Data.Tests.dll build/tests/Core.Tests.dll build/tests/FileSystem.Tests.dll \
           build/tests/DotNet.Tests.dll build/tests/Compression.Tests.dll build/tests/NUnit.Tests.dll \
           build/tests/SMTP.Tests.dll build/tests/VStudio.Tests.dll build/tests/Sytarix.UI.Tests.dll
TESTREFS = $(UIREFS) -r:$(EXEC) -r:$(UI) -r:System.Web.dll -r:$(ZIPLIB)
build/tests/Sytarix.Data.Tests.dll: TDIR = Sytarix.Data
build/tests/Sytarix.Data.Tests.dll: TESTREFS = -r:System.Xml.dll -r:$(IFACE)
build/tests/Sytarix.BuildExec.Tests.dll: TDIR = Sytarix.BuildExec
build/tests/Sytarix.BuildExec.Tests.dll: TESTREFS += -r:$(BIN)/SytarixBuildExec.exe
build/tests/Core.Tests.dll:         TDIR = Core
build/tests/FileSystem.Tests.dll:   TDIR = FileSystem
build/tests/DotNet.Tests.dll:       TDIR = DotNet
build/tests/Compression.Tests.dll:  TDIR = Compression
build/tests/NUnit.Tests.dll:        TDIR = NUnit
build/tests/SMTP.Tests.dll:         TDIR = SMTP
build/tests/VStudio.Tests.dll:      TDIR = VStudio
build/tests/Sytarix.UI.Tests.dll:   TDIR = Sytarix.UI
build/tests/Sytarix.UI.Tests.dll:   TESTREFS = $(UIREFS) -resource:$(UIRES)
$(TESTDLLS): $$(call src,$$(TDIR)) $$(call tests,$$(TDIR)) $(wildcard stubs/nunit-test/*.cs tests/*.cs) $(LIBS) $(UI) $(BIN)/SytarixBuildExec.exe
	mkdir -p build/tests && $(MCS) -target:library -out:$@ -r:$(NUNIT) $(TESTREFS) $(call src,$(TDIR)) $(call tests,$(TDIR)) \
	  $(wildcard stubs/nunit-test/*.cs tests/*.cs)

# The tests run in a scratch copy of bin/ (nunit-console makes the assemblies' folder current), on
# tmpfs, which keeps the file dates before 1901 that TouchFileTest sets, and under Xvfb, which the
# Command Editor's tests need.
test: all $(TESTDLLS)
	rm -rf $(WORK) && mkdir -p $(WORK) && cp $(BIN)/* $(TESTDLLS) $(WORK)/
	cd $(WORK) && $(RUNENV) xvfb-run -a nunit-console -nologo -noshadow $(notdir $(TESTDLLS)) \
	  -result=TestResult.xml; rc=$$?; \
	  line=$$(sed -n 's/.*<test-results [^>]*total="\([0-9]*\)" errors="\([0-9]*\)" failures="\([0-9]*\)".*/\1 \2 \3/p' TestResult.xml); \
	  set -- $$line; echo "$$(($$1 - $$2 - $$3)) passed, $$(($$2 + $$3)) failed"; exit $$rc

clean:
	rm -rf $(BIN) build

.PHONY: all test clean
